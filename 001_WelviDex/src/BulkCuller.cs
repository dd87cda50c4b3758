/*
 * Keeps an inspector-editable list of renderers that subclasses can switch off or on all together
 * through CullOn and CullOff.
 */
using System.Collections.Generic;

using UnityEngine;

using Logger = WelviDex.Logger.Logger;

public class BulkCuller : MonoBehaviour
{
    [SerializeField] private List<Renderer> renderers = new List<Renderer>();

    public List<Renderer> Renderers { get { return renderers; } }

    public int Count { get { return Renderers != null ? Renderers.Count : 0; } }

    /// <summary>
    /// Ignores null and renderers already listed, so a renderer appears at most once through this
    /// method.
    /// </summary>
    public void AddRenderer(Renderer renderer)
    {
        if (renderer == null || renderers.Contains(renderer))
        {
            return;
        }
        renderers.Add(renderer);
    }

    public void RemoveRenderer(Renderer renderer)
    {
        renderers.Remove(renderer);
    }

    public void Clear()
    {
        renderers.Clear();
    }

    /// <summary>
    /// Skips missing or destroyed entries, so the logged count includes only renderers that were
    /// actually switched off.
    /// </summary>
    protected void CullOn()
    {
        var count = 0;

        foreach (var r in renderers)
        {
            if (r != null)
            {
                r.enabled = false;
                count++;
            }
        }
        Logger.Log("Turned off " + count + " renderers");
    }

    protected void CullOff()
    {
        foreach (var r in renderers)
        {
            if (r != null)
            {
                r.enabled = true;
            }
        }
    }
}
