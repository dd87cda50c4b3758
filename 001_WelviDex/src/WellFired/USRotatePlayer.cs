/*
 * Sequencer event that turns the player to face the lookAt transform's position, or lookAtPoint
 * when no transform is assigned.
 */
using UnityEngine;

namespace WellFired
{
	[USequencerFriendlyName("Rotate Player")]
	[USequencerEvent("Player/Rotate")]
	[USequencerEventHideDuration]
	public class USRotatePlayer : USEventBase
	{
		public Transform lookAt;
		public Vector3 lookAtPoint;
		
		public override void FireEvent()
		{
			Vector3 look = lookAt ? lookAt.position : lookAtPoint;
			
			Player.Instance.LookAt(look);
		}
		
		public override void ProcessEvent(float deltaTime)
		{
		}
	}
}
