using System.Collections;
using UnityEngine;

/// <summary>
/// A physics rock that shrinks and returns to the pool once its rigidbody falls asleep.
/// </summary>
public class Rock : MonoBehaviour
{
    public float audioPingThreshold = 10f;

    private bool isDestroying;

    /// <summary>
    /// Resets scale, flag and physics state because pooled rocks are re-enabled rather than
    /// recreated.
    /// </summary>
    private void OnEnable()
    {
        transform.localScale = Vector3.one;
        isDestroying = false;
        GetComponent<Rigidbody>().isKinematic = false;
    }

    private void Update ()
	{
	    // The isDestroying check stops a second shrink coroutine from starting on every frame
	    // while the body is asleep.
	    if(GetComponent<Rigidbody>().IsSleeping() && !isDestroying)
	    {
            StartCoroutine(Destroy());
	    }


	}

    private IEnumerator Destroy()
    {
        isDestroying = true;
        // Made kinematic so physics cannot wake the body or move it while it shrinks.
        GetComponent<Rigidbody>().isKinematic = true;

        Vector3 startScale = transform.localScale;
        Vector3 targetScale = Vector3.one * 0.1f;

        float t = 0f;
        // The loop ends once t reaches 1, when the lerp arrives at its target; t grows by delta time, so
        // the shrink takes about one second.
        while(t < 1f)
        {
            transform.localScale = Vector3.Lerp(startScale, targetScale, t);
            t += TimeManager.GlobalDeltaTime;
            yield return new WaitForEndOfFrame();
        }
        transform.localScale = targetScale;

        Singleton<ObjectPool>.Instance.PoolObject(gameObject);
        yield return null;
    }

    private void OnCollisionEnter(Collision col)
    {
        if (col.relativeVelocity.magnitude >= audioPingThreshold)
        {
        }
    }
}
