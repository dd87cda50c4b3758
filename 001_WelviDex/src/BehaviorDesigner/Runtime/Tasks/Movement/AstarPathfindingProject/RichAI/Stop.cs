/*
 * Halts a unit that is moved by an RVOController by passing it a zero movement vector once, when
 * the task starts. The component is looked up once in OnAwake.
 */
using JetBrains.Annotations;
using Pathfinding.RVO;

namespace BehaviorDesigner.Runtime.Tasks.Movement.AstarPathfindingProject.RichAI
{
	[TaskDescription("Stop the agent.")]
	[TaskCategory("Movement/A* Pathfinding Project/RichAI")]
	public class Stop : Action
	{
	    private RVOController rvoController;

        public override void OnAwake()
        {
            rvoController = gameObject.GetComponent<RVOController>();
        }

		public override void OnStart() {
		    // Without an RVOController on the same GameObject the task does nothing.
		    if (rvoController != null)
		    {
		        rvoController.Move(UnityEngine.Vector3.zero);
		    }
		}
	}
}
