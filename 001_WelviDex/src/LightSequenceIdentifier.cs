using UnityEngine;

/// <summary>
/// Names one button of a light sequence; a sequence's steps and its buttons share these assets,
/// and they are told apart by identity.
/// </summary>
[CreateAssetMenu]
public class LightSequenceIdentifier : ScriptableObject
{
}
