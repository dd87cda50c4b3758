/*
 * Pauses or resumes a spline walker when a collider with a Player component enters this trigger.
 * It can also destroy its own game object afterwards, so the switch happens only once.
 */
using System;
using UnityEngine;


	public class BezierControlPointWalkerTrigger : MonoBehaviour {

		[SerializeField] private BezierControlPointWalker splineWalker;
        [SerializeField] private bool destroyOnEnter;
        [SerializeField] private Action triggerAction = Action.Pause;

        public enum Action {
            Play, Pause
        }

        private void OnTriggerEnter(Collider other)
        {
            // With no walker assigned the trigger does nothing, and it does not destroy itself.
            if(splineWalker == null) {
                return;
            }
            
            Player p = other.GetComponent<Player>();
            if(p != null) {
                if(triggerAction == Action.Pause) {
                    splineWalker.Pause();
                } else if (triggerAction == Action.Play) {
                    splineWalker.Play();
                }

                if(destroyOnEnter) {
                    Destroy(this.gameObject);
                }
            }
        }
}
