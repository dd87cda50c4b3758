/*
 * Moves a platform up and down and turns it in 90-degree steps from two-axis slider input, within
 * a set of vertical ranges. Each input first tries the vertical move. The move is accepted only
 * when the new position lies on a range that allows the platform's current heading. Input then
 * tries a turn at the resulting position, which needs a range marked for rotation. A turn takes
 * one second, blocks all input while it runs and starts a short cooldown when it ends.
 */
using UnityEngine;

namespace EastTemple
{
    public class Platform : MonoBehaviour
    {
        /// <summary>
        /// Serves both as the stick threshold and as the cooldown, in seconds, after a turn ends.
        /// </summary>
        private const float INPUT_DEADZONE = 0.5f;
        public VectorRange[] ranges;

        private float lastRotation;
        private bool isRotating;

        public void Start()
        {
        }

        public void Input(ValueSliderEventArgs args)
        {
            var movement = args.Composite.y;

            var rotation = args.Composite.x;
            var pos = MoveInput(movement);
            RotateInput(rotation, pos);
        }

        private Vector3 MoveInput(float movement)
        {
            if (isRotating) {
                
                return transform.position;
            }
            if (movement < -INPUT_DEADZONE || movement > INPUT_DEADZONE)
            {
                // The step is the raw input value in world units per call, so an input of 0.8
                // lifts the platform 0.8 units each time Input fires.
                var targetPosition = transform.position + Vector3.up*(movement);
                VectorRange range;
                if (FindRange(targetPosition, out range) && Match(range))
                {
                    
                        transform.position = targetPosition;
                }
            }
            return transform.position;
        }

        private void RotateInput(float rotation, Vector3 position)
        {
            if (isRotating)
                return;

            if (rotation < -INPUT_DEADZONE || rotation > INPUT_DEADZONE)
            {
                
                VectorRange range;

                if (lastRotation + INPUT_DEADZONE < Time.time)
                {
                    if (FindRange(position, out range))
                    {
                        if (range.CanRotateIn)
                        {
                            var eulers = transform.localRotation.eulerAngles;
                            // The target yaw is wrapped into the range 0 to 360 and rounded: 270
                            // plus 90 gives 360, which Repeat turns into 0.
                            var targetRotation = Mathf.RoundToInt(Mathf.Repeat(eulers.y + Mathf.Sign(rotation)*90f, 360f));

                            isRotating = true;
                           StartCoroutine(transform.Rotate(transform.localRotation, Quaternion.Euler(new Vector3(eulers.x, targetRotation, eulers.z)), 1f));
                            // The flag clears after the same one second that the turn lasts.
                            // lastRotation is set only then, so the cooldown counts from the end
                            // of the turn.
                            StartCoroutine(Extensions.DelayedAction(1f, () =>
                            {
                                isRotating = false;
                                lastRotation = Time.time;
                            }));
                        }
                    }
                }
            }
        }

        private bool Match(VectorRange range)
        {
            if (range.CanRotateIn)
                return true;

            var rot = Mathf.RoundToInt(Mathf.Repeat(transform.localRotation.eulerAngles.y, 360f));

            // RoundToInt can still return 360, for example from 359.7, so that value is folded
            // onto 0. A heading that is not a multiple of 90 matches none of the flags.
            if (rot == 360) rot = 0;

            if (range.Allow0Rotation && rot == 0)
                return true;
            if (range.Allow90Rotation && rot == 90)
                return true;
            if (range.Allow180Rotation && rot == 180)
                return true;
            if (range.Allow270Rotation && rot == 270)
                return true;

            return false;
        }

        private bool FindRange(Vector3 position, out VectorRange range)
        {
            range = null;
            // The first range in array order that contains the point wins. With no match, or with
            // an empty array, range stays null and every move is refused.
            for (var i = 0; i < ranges.Length; ++i)
            {
                var r = ranges[i];
                if (Vector3x.PointIsOnLine(position, r.Start, r.End))
                {
                    range = r;
                    return true;
                }
            }
            return false;
        }
    }

    [System.Serializable]
    public class VectorRange
    {
        [SerializeField] private Vector3 start;
        [SerializeField] private Vector3 end;
        [SerializeField] private bool canRotateIn;
        [SerializeField] private bool allow0Rotation;
        [SerializeField] private bool allow90Rotation;
        [SerializeField] private bool allow180Rotation;
        [SerializeField] private bool allow270Rotation;
        [SerializeField] private Color color = new Color(Random.value, Random.value, Random.value);

        public Vector3 Start
        {
            get { return start; }
        }

        public Vector3 End
        {
            get { return end; }
        }


        public bool CanRotateIn
        {
            get { return canRotateIn; }
        }


        public bool Allow0Rotation
        {
            get { return allow0Rotation; }
        }


        public bool Allow90Rotation
        {
            get { return allow90Rotation; }
        }


        public bool Allow180Rotation
        {
            get { return allow180Rotation; }
        }


        public bool Allow270Rotation
        {
            get { return allow270Rotation; }
        }
    }
}
