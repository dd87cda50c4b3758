/*
 * Holds an ordered list of waypoint nodes, a start index and a display color, and finds the node
 * nearest a position.
 */
using System.Collections.Generic;
using UnityEngine;

public class WaypointNetwork : MonoBehaviour {

    [SerializeField]
    private int firstNodeIndex;

    [SerializeField]
    private Color color = Color.white;
    
    [SerializeField]
    private List<WaypointNode> nodes = new List<WaypointNode>();

    public int FirstNodeIndex {
        get { return firstNodeIndex; }
        set { firstNodeIndex = value; }
    }

    public List<WaypointNode> Nodes {
        get { return nodes; }
    }

    public Color Color {
        get { return color; }
        set { color = value; }
    }

    public WaypointNode GetNode(int index) {
        return nodes[index];
    }

    /// <summary>
    /// Linear scan by straight-line distance that returns -1 for an empty list. Only a strictly
    /// smaller distance replaces the best, so ties keep the lower index. Example: nodes at
    /// distances 3, 1 and 1 give index 1.
    /// </summary>
    public int GetClosestNodeIndex(Vector3 position) {
        int currentBestIndex = -1;
        float currentBestDistance = float.PositiveInfinity;
        for (int i = 0; i < Nodes.Count; i++) {
            float distance;
            if ((distance = Vector3.Magnitude(position - GetNode(i).Position)) < currentBestDistance) {
                currentBestDistance = distance;
                currentBestIndex = i;
            }
        }

        return currentBestIndex;
    }
}
