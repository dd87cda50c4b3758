using UnityEngine;

/// <summary>
/// A camera shake: the offset for this frame; <see cref="Vector3.zero"/> once it is over.
/// </summary>
public interface IScreenshake
{
    Vector3 GetShake(float deltaTime);
}
