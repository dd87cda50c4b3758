using UnityEngine;

public class SceneSpawnPoint : MonoBehaviour
{
    /// <summary>
    /// Read-only at runtime and set in the inspector.
    /// </summary>
    [SerializeField]
    private bool canFly;

    /// <summary>
    /// Whether or not Kaz can fly when spawning here
    /// </summary>
    public bool CanFly
    {
        get { return canFly; }
    }

}
