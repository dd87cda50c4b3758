/*
 * Walks a waypoint network one node per update. The first update picks the node closest to the
 * agent. Each later update moves to one of the current node's To links, rerolling at random so the
 * walk does not go straight back to the node it just left. The chosen node and its position go to
 * shared variables; the position can be offset by a random horizontal amount. The walk state
 * persists between runs of the task until OnReset.
 */
using WelviDex.Extensions;
using JetBrains.Annotations;
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks.Waypoints
{
    [TaskDescription("Get a random connected node in the specificed network. If a current node is not present, the closest node will be returned.")]
    [TaskCategory("Waypoint")]
    public class GetRandom : Action
    {
        [UnityEngine.Tooltip("The waypoint network")]
        [SerializeField]
        public SharedWaypointNetwork waypointNetwork;
        
        [UnityEngine.Tooltip("The position of the waypoint")]
        public SharedWaypointNode resultingNode;
        [UnityEngine.Tooltip("The position of the waypoint")]
        public SharedVector3 resultingPosition;

        public bool randomOffsetPoint;
        public float randomOffsetSize = 1f;

        /// <summary>
        /// Set to the node being left whenever a random choice is made. For example, moving A to B
        /// stores A, and at B the reroll rejects A.
        /// </summary>
        private WaypointNode lastWaypoint;
        /// <summary>
        /// Kept across updates and task runs; null means the next update starts again from the
        /// closest node.
        /// </summary>
        private WaypointNode currentWaypoint;

        public override void OnStart() {
            if (waypointNetwork.Value == null) {
                Debug.LogError("Referenced network is null!");
            }
        }

        public override TaskStatus OnUpdate() {
            if (waypointNetwork.Value == null) {
                return TaskStatus.Failure;
            }
            // If the current node has no links, next is null. That update writes Vector3.zero, and
            // the following update restarts from the closest node.
            currentWaypoint = currentWaypoint == null ? GetClosestWaypoint() : GetNextWaypoint(currentWaypoint);
            var pos = GetWaypointPosition(currentWaypoint);
            // Either output may be left unbound; only the bound ones are written.
            if (resultingPosition != null) {
                resultingPosition.SetValue(pos);
            }
            if (resultingNode != null) {
                resultingNode.SetValue(currentWaypoint);
            }
            return TaskStatus.Success;
        }

        private Vector3 GetWaypointPosition(WaypointNode node) {
            var randPos = Vector3.zero;
            if (randomOffsetPoint) {
                // The offset has length randomOffsetSize, e.g. 1 unit with the default, in a
                // random flattened direction.
                randPos += Random.onUnitSphere.Horizontal().normalized * randomOffsetSize;
            }

            // A null node yields Vector3.zero without any offset.
            return node != null ? node.Position + randPos : Vector3.zero;
        }
        
        private WaypointNode GetClosestWaypoint() {
            // The returned index is used directly to read Nodes.
            var ind = waypointNetwork.Value.GetClosestNodeIndex(transform.position);
            return waypointNetwork.Value.Nodes[ind];
        }

        private WaypointNode GetNextWaypoint(WaypointNode current) {
            WaypointNode next = null;
            if (current.To.Count == 0)
            {
                next = null;
            }
            else if (current.To.Count == 1)
            {
                // A single link is taken even if it leads back to lastWaypoint, and lastWaypoint
                // is not updated in this case.
                next = current.To[0];
            }
            else {
                // Draws until it finds a non-null link other than the node just left.
                while (next == lastWaypoint || next == null) {
                    var rand = Random.Range(0, current.To.Count);
                    next = current.To[rand];
                }
                lastWaypoint = current;
            }
            return next;
        }

        /// <summary>
        /// Clearing both nodes makes the next run start again from the node closest to the agent.
        /// </summary>
        public override void OnReset() {
            currentWaypoint = null;
            lastWaypoint = null;
        }
    }
}
