using Pathfinding;

namespace BehaviorDesigner.Runtime.Tasks.Movement.AstarPathfindingProject.AIPath {

    [TaskDescription("Stop the agent.")]
    [TaskCategory( "Movement/A* Pathfinding Project/AIPath")]
    public class Stop : BehaviorDesigner.Runtime.Tasks.Action {
        protected AIPathAgent aiPathAgent;

        public override void OnAwake()
        {
            aiPathAgent = gameObject.GetComponent<AIPathAgent>();
        }

        public override void OnStart()
        {
            // With no agent this returns before base.OnStart runs; with one, the stop happens
            // first.
            if(aiPathAgent == null) return;
            // Does nothing when the GameObject has no AIPathAgent, since OnAwake may have left the
            // reference null.
            aiPathAgent.Stop();
            base.OnStart();
        }
    }
}
