/*
 * Marks a puzzle objective as done when something calls Activate, and reports this through the
 * IPuzzleObjective completion event. Nothing here clears the flag, so once the rift is activated
 * IsCompleted stays true.
 */
using UnityEngine;

namespace EastKey
{
    public class Rift : MonoBehaviour, IPuzzleObjective {
        private bool activated;

        /// <summary>
        /// Each call raises OnCompleted again, even when the rift was already activated.
        /// </summary>
        public void Activate()
        {
            activated = true;
            RaiseOnCompleted(this);
        }

        #region IPuzzleObjective implementation

        public bool IsCompleted()
        {
            return activated;
        }

        public event System.Action<IPuzzleObjective> OnCompleted;
        public event System.Action<IPuzzleObjective> OnUncompleted;

        protected virtual void RaiseOnUncompleted(IPuzzleObjective obj) {
            var handler = OnUncompleted;
            if (handler != null) handler(obj);
        }

        protected virtual void RaiseOnCompleted(IPuzzleObjective obj) {
            var handler = OnCompleted;
            if (handler != null) handler(obj);
        }

        #endregion
    }
}
