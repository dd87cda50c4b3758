using UnityEngine;


using MeshCollider = UnityEngine.MeshCollider;
using Vector3 = UnityEngine.Vector3;
using Texture2D = UnityEngine.Texture2D;
using Color = UnityEngine.Color;

/// <summary>
/// Attach to a game object to represent a surface which the player 
/// can detect without the assistance of a map texture.
/// </summary>
public class Surface : MonoBehaviour
{
    /// <summary>
    /// Assigned in the inspector. SurfaceUtil.StandingOn returns this value directly.
    /// </summary>
    [SerializeField]
    private SurfaceType surfaceType;

    public SurfaceType SurfaceType
    {
        get { return surfaceType; }
    }
}
