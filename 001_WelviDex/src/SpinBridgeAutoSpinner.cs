/*
 * When a player enters the trigger, spins the linked bridge from H to V. A bridge already in V is
 * left as is, since this never spins it back.
 */
using UnityEngine;

public class SpinBridgeAutoSpinner : MonoBehaviour
{
    [SerializeField]
    private DayNightSpinBridge spinBridge;

    private void OnTriggerEnter(Collider other)
    {
        if (spinBridge == null)
        {
            return;
        }

        Player player = other.GetComponent<Player>();
        if (player != null)
        {
            if (spinBridge.CurrentMode == DayNightSpinBridge.Mode.H)
            {
                spinBridge.SpinToV();
            }
        }
    }
}
