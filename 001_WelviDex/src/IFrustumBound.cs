using UnityEngine;

/// <summary>
/// Bounds that a frustum culler activates while the camera sees them and inactivates otherwise.
/// </summary>
public interface IFrustumBound
{
    Bounds Bounds { get; }

    void Activate();

    void Inactivate();
}
