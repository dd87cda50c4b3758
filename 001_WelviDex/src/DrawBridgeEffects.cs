/*
 * Switches on an assigned dust-impact particle object when BridgeDown runs.
 */
using UnityEngine;

public class DrawBridgeEffects : MonoBehaviour
{
    [SerializeField]
    private GameObject dustImpactParticles;

    private void BridgeDown()
    {
        dustImpactParticles.SetActive(true);
    }
}
