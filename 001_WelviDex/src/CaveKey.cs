/*
 * Picking up records a progress flag under key and removes the key object at once.
 */
using UnityEngine;

public class CaveKey : MonoBehaviour
{
    public string key;

    public bool value;

    public GameObject keyGameObject;

    public void Pickup()
    {
        Singleton<GameProgress>.Instance.SetProgress(key, value);
        DestroyImmediate(keyGameObject);
    }
}
