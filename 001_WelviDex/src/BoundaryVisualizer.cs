/*
 * Draws editor gizmos that outline every BoxCollider on this object and its children as wire boxes
 * in the chosen color.
 */
using UnityEngine;

public class BoundaryVisualizer : MonoBehaviour
{
    [SerializeField] Color color = Color.white;

    void OnDrawGizmos()
    {
        BoxCollider[] colliders = GetComponentsInChildren<BoxCollider>();
        Gizmos.color = color;

        foreach (BoxCollider boundary in colliders)
        {
            // The collider's own matrix makes the box follow its rotation and scale, while center
            // and size stay local.
            Gizmos.matrix = boundary.transform.localToWorldMatrix;
            Gizmos.DrawWireCube(boundary.center, boundary.size);
        }

        // Resetting both values keeps later gizmo drawing unaffected.
        Gizmos.color = Color.white;
        Gizmos.matrix = Matrix4x4.identity;
    }
}
