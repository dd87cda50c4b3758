/*
 * Destroys its own GameObject at Start when PlatformUtility reports the game is running on
 * SteamOS.
 */
using UnityEngine;

public class SteamOSDependentGameObject : MonoBehaviour
{
    private void Start()
    {
        if (PlatformUtility.IsSteamOS())
        {
            Destroy(gameObject);
        }
    }
}
