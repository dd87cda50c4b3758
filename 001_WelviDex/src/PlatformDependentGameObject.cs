/*
 * Destroys its own GameObject at Start when the running platform appears in platformsToRemove,
 * which defaults to Xbox One and PS4.
 */
using UnityEngine;

public class PlatformDependentGameObject : MonoBehaviour
{
    public RuntimePlatform[] platformsToRemove = new[] {
        RuntimePlatform.XboxOne,
        RuntimePlatform.PS4
    };

    void Start()
    {
        foreach (RuntimePlatform platform in platformsToRemove)
        {
            if (platform == Application.platform)
            {
                Destroy(gameObject);
                break;
            }
        }
    }
}
