/*
 * Subclasses LayerMaskCollider with enter and exit handlers whose bodies are empty.
 */
using UnityEngine;

public class PlayerCloudSound : LayerMaskCollider
{
    protected override void OnEnter()
    {
    }

    protected override void OnExit()
    {
    }
}
