using WelviDex.Extensions;
using UnityEngine;

/// <summary>
/// Like FollowObject but targets Player.Instance, and can apply the offset in the player's rotated
/// frame.
/// </summary>
public class FollowPlayer : MonoBehaviour
{

    public bool followPostitionX = true;
    public bool followPostitionY = true;
    public bool followPostitionZ = true;

    public bool followRotationX;
    public bool followRotationY;
    public bool followRotationZ;

    public Vector3 offset;
    public bool localOffset;

    private Transform cachedTransform;

    private void Awake()
    {
        cachedTransform = transform;
    }

    private void LateUpdate()
    {

        if (Player.Instance == null) { return; }

        // Get the position and eulerangles from the target and apply them to our objects.
        Vector3 position = Player.Instance.CachedTransform.position;
        Vector3 eulerAngles = Player.Instance.CachedTransform.eulerAngles;

        // If we are not setting those parameters then we'll just restore our current transforms values.
        if (!followRotationX) { eulerAngles.x = cachedTransform.eulerAngles.x; }
        if (!followRotationY) { eulerAngles.y = cachedTransform.eulerAngles.y; }
        if (!followRotationZ) { eulerAngles.z = cachedTransform.eulerAngles.z; }

        // The offset is added before the position masks below, so a masked axis also ignores its
        // offset component.
        if (localOffset)
        {
            // With localOffset set, the offset is turned by the player's rotation, so it stays,
            // for example, behind the player.
            position += Player.Instance.CachedTransform.LocalToWorld(offset, TransformType.Direction);
        }
        else
        {
            position += offset;
        }

        if (!followPostitionX) { position.x = cachedTransform.position.x; }
        if (!followPostitionY) { position.y = cachedTransform.position.y; }
        if (!followPostitionZ) { position.z = cachedTransform.position.z; }

        // Assign the values and we're done.
        cachedTransform.eulerAngles = eulerAngles;
        cachedTransform.position = position;
    }
}
