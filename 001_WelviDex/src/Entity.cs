/*
 * Object carrying up to two aspects that sensors can find, and drawing them as gizmos when
 * selected.
 */
using UnityEngine;

[System.Serializable]
public class Entity : MonoBehaviour {
  [SerializeField]
  public Aspect visualAspect;

  [SerializeField]
  public Aspect audioAspect;

  /// <summary>
  /// Checks visualAspect before audioAspect and returns null when neither is a T.
  /// </summary>
  public T GetAspect<T>() where T : Aspect {
    if (visualAspect is T) {
      return (T)visualAspect;
    } else if (audioAspect is T) {
      return (T)audioAspect;
    }

    return null;
  }

  public void OnDrawGizmosSelected() {
    Color storedColor = Gizmos.color;

    var va = GetAspect<VisualAspect>();
    if (va != null) {
      Gizmos.color = va.Color;
      var t = va.Mount != null ? va.Mount : transform;

      Gizmos.DrawWireSphere(t.TransformPoint(va.PositionOffset), va.Size);
    }

    var aa = GetAspect<AudioAspect>();
    if (aa != null) {
      Gizmos.color = aa.Color;
      var t = aa.Mount != null ? aa.Mount : transform;

      Gizmos.DrawWireSphere(t.TransformPoint(aa.PositionOffset), aa.Size);

      if (aa.IsPinging()) {
        // While pinging, draws 360 radial lines, one per degree, with alpha pulsing between 0.1
        // and 1.
        for (int i = 0; i < 360; i++) {
          var cc = Gizmos.color;
          cc.a = Mathf.PingPong(Time.time, 0.9f) + 0.1f;
          Gizmos.color = cc;

          Gizmos.DrawLine(t.position, t.position - GetPoint(t, aa.Size, i, 0.0f));
        }
      }
    }

    Gizmos.color = storedColor;
  }

  /// <summary>
  /// Returns a flat vector of length range at the given degree; e.g. range 2 at 90 degrees gives
  /// (2, 0, 0).
  /// </summary>
  public Vector3 GetPoint(Transform baseTransform, float range, int degree, float diff) {
    var z = range * Mathf.Cos(Mathf.Deg2Rad * degree);
    var x = range * Mathf.Sin(Mathf.Deg2Rad * degree);

    Vector3 v = Vector3.one;
    v.x = x;
    v.y = 0.0f;
    v.z = z;

    return v;
  }
}
