using System;
using UnityEngine;

/// <summary>
/// One announcement: its text, or the translation key of its text when it is localized.
/// </summary>
[Serializable]
public class AnnouncerDataObject
{
    [SerializeField]
    private string text;

    [SerializeField]
    private bool isLocalized;

    public string Text
    {
        get { return text; }
    }

    public bool IsLocalized
    {
        get { return isLocalized; }
    }
}
