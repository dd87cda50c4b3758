/*
 * Inspector-set asset pairing a scene name with a shader variant collection, both read-only to
 * code; CreateAssetMenu adds it to the Assets create menu.
 */
using UnityEngine;

/// <summary>
/// Data about levels, loaded with LoadLevel.
/// </summary>
[CreateAssetMenu]
public class SceneData : ScriptableObject
{
    [SerializeField]
    private string sceneName;

    public string SceneName
    {
        get { return sceneName; }
    }

    [SerializeField]
    private ShaderVariantCollection shaderVariants;

    public ShaderVariantCollection ShaderVariants
    {
        get { return shaderVariants; }
    }
}
