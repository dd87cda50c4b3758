using UnityEngine;

/// <summary>
/// Copies chosen position and rotation axes from target; axes that are not followed keep this
/// object's current values.
/// </summary>
public class FollowObject : MonoBehaviour
{

    public Transform target;
    public bool followPostitionX = true;
    public bool followPostitionY = true;
    public bool followPostitionZ = true;

    public bool followRotationX;
    public bool followRotationY;
    public bool followRotationZ;

    public Vector3 offset;

    private Transform cachedTransform;

    private void Awake()
    {
        cachedTransform = transform;
    }

    private void LateUpdate()
    {
        // Must have a target, if there is no target we won't do anything.
        if (target == null) { return; }

        // Get the position and eulerangles from the target and apply them to our objects.
        Vector3 position = target.position + offset;
        // The offset is added before the axis masks are applied, so a masked axis also ignores its
        // offset component.
        Vector3 eulerAngles = target.eulerAngles;

        // If we are not setting those parameters then we'll just restore our current transforms values.
        if (!followPostitionX) { position.x = cachedTransform.position.x; }
        if (!followPostitionY) { position.y = cachedTransform.position.y; }
        if (!followPostitionZ) { position.z = cachedTransform.position.z; }

        if (!followRotationX) { eulerAngles.x = cachedTransform.eulerAngles.x; }
        if (!followRotationY) { eulerAngles.y = cachedTransform.eulerAngles.y; }
        if (!followRotationZ) { eulerAngles.z = cachedTransform.eulerAngles.z; }

        // Assign the values and we're done.
        cachedTransform.eulerAngles = eulerAngles;
        cachedTransform.position = position;
    }
}
