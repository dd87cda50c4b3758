using UnityEngine;

/// <summary>
/// This class acts as an adjustment (percentage wise) for whatever animation belongs
/// to this object.
/// </summary>
public class AlterAnimationSpeed : MonoBehaviour
{
    [SerializeField]
    private float multiplier = 1;

    private void Start()
    {
        // Only the default clip is scaled; with no Animation component or no clip the object is
        // left untouched.
        if (GetComponent<Animation>() != null && GetComponent<Animation>().clip != null)
        {
            // A multiplier of 1 keeps normal speed, 2 doubles it and 0 freezes the clip.
            GetComponent<Animation>()[GetComponent<Animation>().clip.name].speed = multiplier;
        }
    }
}
