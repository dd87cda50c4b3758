namespace BehaviorDesigner.Runtime.Tasks.Movement.AstarPathfindingProject
{
    /// <summary>
    /// Base of the tasks that move a RichAI agent: it finds the agent on the tree's game object.
    /// </summary>
    public abstract class RichAIAgentMovement : Action
    {
        protected RichAIAgent richAIAgent;

        public override void OnAwake()
        {
            richAIAgent = gameObject.GetComponent<RichAIAgent>();
        }
    }
}
