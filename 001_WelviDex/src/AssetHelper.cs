/*
 * Loads a ScriptableObject of type T by its Resources-relative path.
 */
using UnityEngine;

public static class AssetHelper<T>
    where T : ScriptableObject, new()
{
    public static T GetAssetData(string fullAssetPath)
    {
        return Resources.Load<T>(fullAssetPath);
    }
}
