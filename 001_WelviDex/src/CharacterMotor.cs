/*
 * Abstract serializable base that gives every motor an Enabled switch, which is on by default.
 */
using UnityEngine;

[System.Serializable]
public abstract class CharacterMotor
{
    [SerializeField] private bool enabled = true;

    public bool Enabled
    {
        get { return enabled; }
        set { enabled = value; }
    }
}
