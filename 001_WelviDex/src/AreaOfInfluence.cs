/*
 * Turns this object into a spherical trigger that raises OnEnteredAOI and OnExitedAOI when a
 * collider carrying a Player component enters or leaves it.
 */
using System;
using WelviDex.Extensions;
using UnityEngine;

public class AreaOfInfluence : MonoBehaviour
{
    // VARIABLES ---------------------------------------------------------------

    [SerializeField]
    private float size = 1f;

    private SphereCollider collider;

    // EVENTS ------------------------------------------------------------------

    public event Action OnEnteredAOI;

    public event Action OnExitedAOI;

    // METHODS -----------------------------------------------------------------

    private void Awake()
    {
        // The radius is copied from size only here, so changing size later, even through
        // OnValidate, doesn't resize the collider.
        this.collider = this.GetOrAddComponent<SphereCollider>();
        this.collider.radius = this.size;
        this.collider.isTrigger = true;
    }

    /// <summary>
    /// Colliders without a Player component are ignored; every Player collider that enters raises
    /// its own event.
    /// </summary>
    public void OnTriggerEnter(Collider other)
    {
        Player p = other.GetComponent<Player>();

        if (p != null)
        {
            RaiseOnEnteredAOI();
        }
    }

    public void OnTriggerExit(Collider other)
    {
        Player p = other.GetComponent<Player>();

        if (p != null)
        {
            RaiseOnExitedAOI();
        }
    }

    protected virtual void RaiseOnEnteredAOI()
    {
        if (OnEnteredAOI != null)
        {
            OnEnteredAOI();
        }
    }

    protected virtual void RaiseOnExitedAOI()
    {
        if (OnExitedAOI != null)
        {
            OnExitedAOI();
        }
    }

    private void OnDrawGizmosSelected()
    {
        Gizmos.DrawWireSphere(this.transform.position, this.size);
    }

    private void OnValidate()
    {
        // Keeps size at 1 or more in the inspector; for example, 0.3 becomes 1.
        this.size = Mathf.Clamp(this.size, 1f, int.MaxValue);
    }
}
