/*
 * Moves a door bar along a straight line from its default position to its completed position as
 * slider values come in. As a puzzle objective, it reports whether the bar sits inside the
 * completed stretch of that line.
 */
using UnityEngine;

namespace EastTemple
{
    public class DoorBar : MonoBehaviour, IPuzzleObjective
    {
        [SerializeField] private Vector3 defaultPostion;
        [SerializeField] private Vector3 completedPosition;

        private bool isCompleted;

        /// <summary>
        /// Start of the completed stretch, as a fraction of the way from defaultPostion to
        /// completedPosition. A value of 0.1 places it a tenth of the way along, and the stretch
        /// ends at completedPosition.
        /// </summary>
        [SerializeField] private float completedFraction = 0.1f;

        public bool IsCompleted()
        {
            return isCompleted;
        }

        /// <summary>
        /// The value is used as a lerp factor between the two positions. Completion is re-checked
        /// on every input and may be lost again; OnCompleted and OnUncompleted are raised when it changes.
        /// </summary>
        public void Input(ValueSliderEventArgs args)
        {
            transform.position = Vector3.Lerp(defaultPostion, completedPosition, args.Value);
            // Keeping the previous state lets an input fire an event only when the state changes,
            // not on every input while the bar stays inside.
            bool wasCompleted = isCompleted;
            isCompleted = Vector3x.PointIsOnLine(transform.position, Vector3.Lerp(defaultPostion, completedPosition, completedFraction), completedPosition);
            if (isCompleted && !wasCompleted)
            {
                RaiseOnCompleted(this);
            }
            else if (!isCompleted && wasCompleted)
            {
                RaiseOnUncompleted(this);
            }
        }

        #region IPuzzleObjective implementation

        public event System.Action<IPuzzleObjective> OnCompleted;
        public event System.Action<IPuzzleObjective> OnUncompleted;

        protected virtual void RaiseOnUncompleted(IPuzzleObjective obj)
        {
            var handler = OnUncompleted;
            if (handler != null) handler(obj);
        }

        protected virtual void RaiseOnCompleted(IPuzzleObjective obj)
        {
            var handler = OnCompleted;
            if (handler != null) handler(obj);
        }
        #endregion
    }
}
