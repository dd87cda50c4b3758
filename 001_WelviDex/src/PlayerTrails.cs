/*
 * Follows the player with an offset while spinning. After lifeTime seconds of global time since
 * enabling, it stops both trails, waits trail1's lifeTime, then returns itself to the ObjectPool.
 * OnEnable resets the timer and emission, so a reused instance starts over.
 */
using System.Collections;
using UnityEngine;

public class PlayerTrails : MonoBehaviour
{
  [SerializeField]
  private Vector3 positionOffset;
  [SerializeField]
  private Vector3 rotationDirection = new Vector3(0f, .1f, .1f);
  [SerializeField]
  private float lifeTime = 0.6f;
  [SerializeField]
  private CTrailRenderer trail1;
  [SerializeField]
  private CTrailRenderer trail2;

  private Transform cachedTransform;
  private Player player;
  private float enableTime;
  private bool isDying;

  private void Awake()
  {
    this.cachedTransform = transform;
  }

  private void Start()
  {
    this.player = Player.Instance;
  }

  private void OnEnable()
  {
    this.enableTime = TimeManager.GlobalTime;
    this.isDying = false;
    this.trail1.emit = true;
    this.trail2.emit = true;
  }

  private void LateUpdate()
  {
    // isDying stops Kill from starting more than once per activation; enabled at 5.0 with lifeTime
    // 0.6, it starts on the first LateUpdate after 5.6.
    if (enableTime + lifeTime < TimeManager.GlobalTime && !isDying)
    {
      this.isDying = true;
      StartCoroutine(Kill());
    }

    if (player != null)
    {
      this.cachedTransform.position = player.CachedTransform.position + this.positionOffset;
      this.cachedTransform.Rotate(rotationDirection * TimeManager.GlobalDeltaTime, Space.Self);
    }
  }

  private IEnumerator Kill()
  {
    trail1.emit = false;
    trail2.emit = false;
    yield return new WaitForSeconds(trail1.lifeTime);
    ObjectPool.Instance.PoolObject(gameObject);
  }
}
