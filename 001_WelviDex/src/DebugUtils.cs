using UnityEngine;

/// <summary>
/// The class of utils for debugging and gizmos visualization.
/// </summary>
public class DebugUtils : MonoBehaviour
{
    /// <summary>
    /// Draws the oriented cross with given orientation and size.
    /// </summary>
    /// <param name="pos">Position.</param>
    /// <param name="forward">Forward.</param>
    /// <param name="right">Right.</param>
    /// <param name="size">Size.</param>
    /// <param name="color">Color.</param>
    public static void DrawOrientedCross(Vector3 pos, Vector3 forward, Vector3 right, float size, Color color)
    {
        // The cross of forward and right gives the third axis, so the six rays form a cross
        // oriented to the given frame rather than to world axes.
        Debug.DrawRay(pos, -Vector3.Cross(forward, right) * size, color);
        Debug.DrawRay(pos, Vector3.Cross(forward, right) * size, color);
        
        Debug.DrawRay(pos, -right * size, color);
        Debug.DrawRay(pos, right * size, color);
        
        // Only the forward ray gets an arrow head, which marks which way the cross faces; the
        // arrow lasts one second by default.
        DrawArrow(pos, forward * size, color, 1f, 0.25f, 20f);
        Debug.DrawRay(pos, -forward * size, color);
    }
    
    /// <summary>
    /// Draws the cross with specified size.
    /// </summary>
    /// <param name="pos">Position.</param>
    /// <param name="size">Size.</param>
    /// <param name="color">Color.</param>
    public static void DrawCross(Vector3 pos, float size, Color color)
    {
        Debug.DrawRay(pos, Vector3.up * size, color);
        Debug.DrawRay(pos, Vector3.down * size, color);
        
        Debug.DrawRay(pos, Vector3.left * size, color);
        Debug.DrawRay(pos, Vector3.right * size, color);
        
        Debug.DrawRay(pos, Vector3.forward * size, color);
        Debug.DrawRay(pos, Vector3.back * size, color);
    }
    
    /// <summary>
    /// Draws the cross with specified size and duration.
    /// </summary>
    /// <param name="pos">Position.</param>
    /// <param name="size">Size.</param>
    /// <param name="color">Color.</param>
    public static void DrawCross(Vector3 pos, float size, Color color, float duration)
    {
        Debug.DrawRay(pos, Vector3.up * size, color, duration);
        Debug.DrawRay(pos, Vector3.down * size, color, duration);
        
        Debug.DrawRay(pos, Vector3.left * size, color, duration);
        Debug.DrawRay(pos, Vector3.right * size, color, duration);
        
        Debug.DrawRay(pos, Vector3.forward * size, color, duration);
        Debug.DrawRay(pos, Vector3.back * size, color, duration);
    }
    
    /// <summary>
    /// Draws the gizmo arrow.
    /// </summary>
    /// <param name="pos">Position.</param>
    /// <param name="direction">Direction.</param>
    /// <param name="arrowHeadLength">Arrow head length.</param>
    /// <param name="arrowHeadAngle">Arrow head angle.</param>
    public static void DrawGizmoArrow(Vector3 pos, Vector3 direction, float arrowHeadLength = 0.25f, float arrowHeadAngle = 20f)
    {
        // LookRotation has no defined rotation for a zero vector, so a zero direction draws
        // nothing.
        if(direction == Vector3.zero)
        {
            return;
        }
        
        Gizmos.DrawRay(pos, direction);
        
        // Rotating a forward unit vector by 180 plus or minus the angle about Y points it back
        // along the shaft, splayed 20 degrees to each side by default.
        var right = Quaternion.LookRotation(direction) * Quaternion.Euler(0f, 180f + arrowHeadAngle, 0)	* new Vector3(0, 0, 1);
        var left  = Quaternion.LookRotation(direction) * Quaternion.Euler(0f, 180f - arrowHeadAngle, 0)	* new Vector3(0, 0, 1);
        
        // Head length scales with the shaft, so a direction of length 4 with the default 0.25
        // gives head rays of length 1.
        Gizmos.DrawRay(pos + direction, right * direction.magnitude * arrowHeadLength);
        Gizmos.DrawRay(pos + direction, left * direction.magnitude * arrowHeadLength);
    }
    
    /// <summary>
    /// Draws the arrow with specified direction, size, duration, color
    /// </summary>
    /// <param name="pos">Position.</param>
    /// <param name="direction">Direction.</param>
    /// <param name="color">Color.</param>
    /// <param name="duration">Duration to draw the arrow for.</param>
    /// <param name="arrowHeadLength">Arrow head length.</param>
    /// <param name="arrowHeadAngle">Arrow head angle.</param>
    public static void DrawArrow(Vector3 pos, Vector3 direction, Color color, float duration = 1f, float arrowHeadLength = 0.25f, float arrowHeadAngle = 20f)
    {
        // Same zero guard as DrawGizmoArrow, since LookRotation needs a non-zero vector.
        if(direction == Vector3.zero)
        {
            return;
        }
        
        Debug.DrawRay(pos, direction, color, duration);
        
        var right = Quaternion.LookRotation(direction) * Quaternion.Euler(0f, 180f + arrowHeadAngle, 0)	* new Vector3(0, 0, 1);
        var left  = Quaternion.LookRotation(direction) * Quaternion.Euler(0f, 180f - arrowHeadAngle, 0)	* new Vector3(0, 0, 1);
        
        Debug.DrawRay(pos + direction, right * direction.magnitude * arrowHeadLength, color, duration);
        Debug.DrawRay(pos + direction, left * direction.magnitude * arrowHeadLength, color, duration);
    }
}
