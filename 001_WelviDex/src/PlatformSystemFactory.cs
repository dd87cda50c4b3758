/*
 * Builds the platform system on a new GameObject named __PlatformSystem. Create always attaches
 * the Galaxy implementation, and each call makes another object.
 */
using UnityEngine;

public class PlatformSystemFactory
{
    public static IPlatformSystem Create()
    {
        IPlatformSystem platformSystem;

        GameObject go = CreatePlatformSystemGameObject();
        platformSystem = go.AddComponent<GalaxyPlatformSystem>();

        return platformSystem;
    }

    private static GameObject CreatePlatformSystemGameObject()
    {
        GameObject go = new GameObject("__PlatformSystem");
        // DontDestroyOnLoad keeps the system's Update running across scene loads.
        GameObject.DontDestroyOnLoad(go);

        return go;
    }
}
