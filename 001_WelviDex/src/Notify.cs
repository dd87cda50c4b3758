using UnityEngine;
using UnityEngine.UI;
using Rewired;
using Rewired.Utils;
using TMPro;
using UnityEngine.Events;

#pragma warning disable 0067

/// <summary>
/// Has no members; it only marks an object by its component type.
/// </summary>
public class Notify : MonoBehaviour
{
}
