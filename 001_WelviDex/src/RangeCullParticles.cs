/*
 * Each frame, shows the particle renderer only while the camera is closer than particleRange. In
 * the editor, the range is drawn as a wire sphere when the object is selected.
 */
using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class RangeCullParticles : MonoBehaviour
{
  [SerializeField]
  private float particleRange = 50f;

  private ParticleSystem particles;
  private Renderer renderer;
  private Transform cachedTransform;

  private void Awake()
  {
    particles = GetComponent<ParticleSystem>();
    renderer = GetComponent<Renderer>();
    cachedTransform = transform;
  }

  private void Update()
  {
    float distance = Vector3.Distance(cachedTransform.position, CameraController.Instance.CachedTransform.position);
    // The comparison is strict, so at exactly particleRange the renderer is off.
    renderer.enabled = distance < particleRange;
  }

  private void OnDrawGizmosSelected()
  {
    Gizmos.DrawWireSphere(transform.position, particleRange);
  }
}
