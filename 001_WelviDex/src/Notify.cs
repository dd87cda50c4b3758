/*
 * Declares an empty MonoBehaviour with no members of its own.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.Events;

#pragma warning disable 0067

public class Notify : MonoBehaviour
{
}
