/*
 * At Start, destroys its own GameObject when the progress flag for key is set, such as a flag
 * recorded by CaveKey.Pickup.
 */
using UnityEngine;

public class DestroyOnProgressMatch : MonoBehaviour
{
    public string key = string.Empty;

    private void Start()
    {
        if (Singleton<GameProgress>.Instance.GetProgress(key))
        {
            DestroyImmediate(gameObject);
        }
    }
}
