/*
 * Base component holding the shared sensing data of an Entity, which each subclass sets in Init.
 */
using UnityEngine;

[System.Serializable]
public abstract class Aspect : MonoBehaviour {
  [SerializeField]
  public string Name;

  [SerializeField]
  public float Size;

  [SerializeField]
  public Transform Mount;

  [SerializeField]
  public Vector3 PositionOffset;

  [SerializeField]
  public Color Color;

  [SerializeField]
  public Entity Owner;

  public abstract void Init(Entity owner);

  /// <summary>
  /// Keeps the component hidden in the Inspector, reapplied on validation too.
  /// </summary>
  public void OnEnable() {
    hideFlags = HideFlags.HideInInspector;
  }

  public void OnValidate() {
    hideFlags = HideFlags.HideInInspector;
  }
}
