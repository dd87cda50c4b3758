/*
 * Gives a pooled trail object a fixed lifetime. On each enable it restarts a timer and turns on
 * the listed components. When the timer runs out it turns them off and, after the trail's fade
 * time, returns the object to the pool.
 */
using System.Collections;
using UnityEngine;

public class TrailHandler : MonoBehaviour
{
    private Timer lifeTimer;
    private TrailRenderer trailRenderer;
    [SerializeField]
    Behaviour[] components;
    public float lifeTime = 1f;

    void OnEnable()
    {
        trailRenderer = GetComponentInChildren<TrailRenderer>();
        if (lifeTimer == null)
        {
            // The timer is built only on the first enable, from lifeTime plus the trail's fade
            // time at that moment.
            lifeTimer = new Timer(lifeTime + trailRenderer.time);
        }
        lifeTimer.Start();
        for (int i = 0; i < components.Length; i++)
        {
            components[i].enabled = true;
        }
    }

    void Update()
    {
        if (trailRenderer == null)
        {
            return;
        }
        if (lifeTimer.ResetIfDone())
        {
            for (int i = 0; i < components.Length; i++)
            {
                components[i].enabled = false;
            }
            // Waiting trailRenderer.time lets the visible trail fade out before the object goes
            // back to the pool.
            StartCoroutine(DeleteTrail(this.gameObject, trailRenderer.time));
        }
    }

    private IEnumerator DeleteTrail(GameObject trail, float delay)
    {

        yield return new WaitForSeconds(delay);

        Singleton<ObjectPool>.Instance.PoolObject(trail);
    }
}
