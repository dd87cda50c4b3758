/*
 * Records whether the temple key was picked up; PickupKey sets it and nothing here clears it.
 */
using UnityEngine;

public class EastTempleController : MonoBehaviour
{
    private bool pickedUpKey = false;

    public bool PickedUpKey
    {
        get
        {
            return this.pickedUpKey;
        }
    }

    public void PickupKey()
    {
        this.pickedUpKey = true;
    }
}
