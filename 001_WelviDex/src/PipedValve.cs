/*
 * Serializable value holding a valve's material, HDR color, fade time and opened state; Opened is
 * its only settable member. Since it is a struct, setting Opened on a copy leaves the stored value
 * unchanged.
 */
using System;
using UnityEngine;

[Serializable]
public struct PipedValve
{
    [SerializeField]
    private Material material;

    /// <summary>
    /// Shows alpha and an HDR picker with brightness 0 to 8 and exposure 0.125 to 3.
    /// </summary>
    [SerializeField]
    [ColorUsage(true, true, 0, 8, 0.125f, 3)]
    private Color color;

    [SerializeField]
    private float fadeTime;

    [SerializeField]
    private bool opened;

    public Material Material
    {
        get
        {
            return this.material;
        }
    }

    public bool Opened
    {
        get
        {
            return this.opened;
        }

        set
        {
            this.opened = value;
        }
    }

    public Color Color
    {
        get
        {
            return this.color;
        }
    }

    public float FadeTime
    {
        get
        {
            return this.fadeTime;
        }
    }
}
