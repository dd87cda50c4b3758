using Pathfinding;

namespace BehaviorDesigner.Runtime.Tasks.Movement.AstarPathfindingProject.RichAI {

        [TaskCategory("Movement/A* Pathfinding Project/RichAI")]
        public class RichAISetRepathRate : Action {
            private Pathfinding.RichAI richAI;
            public SharedFloat repathRate = 1;

            public override void OnAwake()
            {
                // A GameObject without RichAI leaves this null, and OnStart then writes through a
                // null reference.
                richAI = gameObject.GetComponent<Pathfinding.RichAI>();
            }

            public override void OnStart()
            {
                // The rate is applied once at start; this task does not override OnUpdate.
                richAI.repathRate = repathRate.Value;
            }
        }
    }
