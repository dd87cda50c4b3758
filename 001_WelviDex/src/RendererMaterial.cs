/*
 * Points at one material slot on a Renderer and reads or writes it through either the shared or
 * the per-renderer material array, chosen by the shared flag. GetMaterial and SetMaterial return
 * null or do nothing for a missing renderer, a negative index or an index past the array's end.
 */
using System;
using UnityEngine;

/// <summary>
/// Utility class for holding a material reference.
/// </summary>
[Serializable]
public class RendererMaterial
{
    [SerializeField]
    private Renderer renderer;
    [SerializeField]
    private int materialIndex;
    [SerializeField]
    private bool shared;

    public Renderer Renderer { get { return renderer; } }
    public int MaterialIndex { get { return materialIndex; } }
    public bool Shared { get { return shared; } }

    /// <summary>
    /// Get the material based on if its shared.
    /// </summary>
    /// <returns>A material from a renderer.</returns>
    public Material GetMaterial()
    {
        if(Renderer == null || MaterialIndex < 0)
        {
            return null;
        }

        return Shared ? GetMaterialAsShared() : GetMaterialAsInstance();
    }

    public Material GetMaterialAsInstance()
    {
        // Only the upper bound is checked here. The null and negative checks live in GetMaterial,
        // so direct callers must ensure them.
        if(MaterialIndex >= Renderer.materials.Length)
        {
            return null;
        }
        return Renderer.materials[MaterialIndex];
    }
    public Material GetMaterialAsShared()
    {
        if (MaterialIndex >= Renderer.sharedMaterials.Length)
        {
            return null;
        }
        return Renderer.sharedMaterials[MaterialIndex];
    }
    public void SetMaterial(Material m)
    {
        if(Renderer == null || MaterialIndex < 0 || m == null)
        {
            return;
        }

        if(Shared)
        {
            SetMaterialAsShared(m);
        }
        else
        {
            SetMaterialAsInstance(m);
        }
    }
    public void SetMaterialAsInstance(Material m)
    {
        // The array is changed and then assigned back because editing an element of the returned
        // array alone does not update the renderer. For example, index 1 of three materials
        // replaces only the second slot.
        Material[] materials = Renderer.materials;
        if (MaterialIndex >= materials.Length)
        {
            return;
        }
        materials[MaterialIndex] = m;
        Renderer.materials = materials;
    }
    public void SetMaterialAsShared(Material m)
    {
        Material[] materials = Renderer.sharedMaterials;
        if (MaterialIndex >= materials.Length)
        {
            return;
        }
        materials[MaterialIndex] = m;
        Renderer.sharedMaterials = materials;
    }
}
