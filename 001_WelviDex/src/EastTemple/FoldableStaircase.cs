/*
 * Builds a row of step objects from a prefab at Start and animates them between a folded-down
 * level and a raised staircase profile. Start lays the steps out along this object's forward axis
 * and stores each step's raised local position in stairUpPos. It then drops every step to the
 * folded level, so the staircase begins folded. FoldDown and FoldUp start one Move coroutine per
 * step, and each coroutine times its travel by the distance left. Both methods depend on Start
 * having filled the arrays.
 */
using System.Collections;
using UnityEngine;

namespace EastTemple
{
    public class FoldableStaircase : MonoBehaviour
    {
        /// <summary>
        /// Length of the staircase along forward. StepThickness splits it evenly, so depth 10 with
        /// 10 stairs gives steps 1 unit thick.
        /// </summary>
        [SerializeField] private int depth = 10;
        [SerializeField] private int amountOfStairs = 10;
        [SerializeField] private float height = 1f;
        [SerializeField] private AnimationCurve foldUpCurve = AnimationCurve.Linear(0f, 0f, 1f, 1f);
        [SerializeField] private AnimationCurve foldDownCurve = AnimationCurve.Linear(0f, 0f, 1f, 1f);
        [SerializeField] private float foldUpTime = 1f;
        [SerializeField] private float foldDownTime = 1f;
        [SerializeField] private GameObject stairPrefab;

        private GameObject[] stairs;
        private Vector3[] stairUpPos;

        private float StepThickness
        {
            // The cast keeps the division in floating point: depth 10 with 4 stairs gives 2.5, not
            // 2.
            get { return (float) depth/amountOfStairs; }
        }

        private void Start()
        {
            stairs = new GameObject[amountOfStairs];
            stairUpPos = new Vector3[amountOfStairs];
            for (var i = 0; i < amountOfStairs; i++)
            {
                var step = Instantiate(stairPrefab);
                step.name = "Stair " + i;
                step.transform.position = GetBase(i, StepThickness);
                step.transform.rotation = transform.rotation;
                step.transform.localScale = new Vector3(1, 1, StepThickness);
                // Parenting after setting the world position keeps the step in place, so the
                // localPosition read below is relative to this staircase.
                step.transform.parent = transform;

                var time = i/(float) amountOfStairs;
                // Steps nearer the front sink further when raised. With height 1 and 10 stairs,
                // step 0 gets val 1 and sits 0.9 below its base, while step 9 gets val 0.1 and
                // stays level with its base.
                var val = Mathf.Clamp((1f - time)*height, 0, depth);
                var down = new Vector3(step.transform.localPosition.x, -(height - 0.1f), step.transform.localPosition.z);
                var up = step.transform.localPosition + (Vector3.down*(val - 0.1f));
                stairUpPos[i] = up;
                stairs[i] = step;
                step.transform.localPosition = down;
            }
        }

        public void FoldDown()
        {
            for (var i = 0; i < stairs.Length; i++)
            {
                var stair = stairs[i].transform;
                var end = new Vector3(stair.localPosition.x, -(height - 0.1f), stair.localPosition.z);
                var dif = (stair.localPosition.y - end.y);
                // Duration scales with the distance still to travel, so a step already near its
                // target arrives sooner. A full drop of height units takes foldDownTime.
                StartCoroutine(Move(stair, stair.localPosition, end, Mathf.Abs(dif)/height*foldDownTime, foldDownCurve));
            }
        }

        public void FoldUp()
        {
            for (var i = 0; i < stairs.Length; i++)
            {
                var stair = stairs[i].transform;
                var end = stairUpPos[i];
                var dif = (stair.localPosition.y - end.y);
                StartCoroutine(Move(stair, stair.localPosition, end, Mathf.Abs(dif)/height*foldUpTime, foldUpCurve));
            }
        }

        private IEnumerator Move(Transform t, Vector3 startPosition, Vector3 endPosition, float time, AnimationCurve curve)
        {
            var enterTime = Time.time;
            var timeSinceStart = Time.time - enterTime;
            var percentage = timeSinceStart/time;

            t.localPosition = startPosition;

            // A zero duration makes percentage NaN, which fails this test. A step already at its
            // target therefore skips the loop and is snapped to endPosition.
            while (percentage < 1f)
            {
                timeSinceStart = Time.time - enterTime;
                percentage = timeSinceStart/time;

                t.localPosition = Vector3.Lerp(startPosition, endPosition, curve.Evaluate(percentage));
                yield return new WaitForEndOfFrame();
            }
            t.localPosition = endPosition;
        }

        private Vector3 GetBase(int index, float stepThickness)
        {
            // Step i is centred i and a half thicknesses along forward: with thickness 1, step 2
            // sits 2.5 units out.
            return transform.position +
                   (transform.forward*index*StepThickness) +
                   transform.forward*stepThickness*0.5f;
        }

        public void OnDrawGizmos()
        {
            Gizmos.matrix = Matrix4x4.TRS(transform.position, transform.rotation, Vector3.one);
            var scaling = new Vector3(2.5f, height, depth);
            Gizmos.DrawWireCube(new Vector3(0, scaling.y*0.5f, scaling.z*0.5f), scaling);
            Gizmos.color = new Color(0f, 0.5450981f, 1f, 0.25f);
            var step = new Vector3(0, 0, StepThickness);
            for (var i = 0; i < amountOfStairs; i++)
            {
                var stepScaling = new Vector3(2.5f, height, StepThickness);
                var cubeCenter = new Vector3(0, stepScaling.y*0.5f, stepScaling.z*0.5f);
                Gizmos.DrawWireCube(cubeCenter + (step*i), stepScaling);
            }
            Gizmos.matrix = Matrix4x4.identity;
        }

        public void OnValidate()
        {
            if (depth < 1) depth = 1;
            if (height < 1f) height = 1f;
        }
    }
}
