/*
 * Visual aspect whose Init gives size 1, zero offset, random opaque color and owner.
 */
using UnityEngine;

[System.Serializable]
public class VisualAspect : Aspect {
  public override void Init(Entity owner) {
    Name = "Visual Aspect";
    Size = 1;
    PositionOffset = Vector3.zero;
    Color = new Color(Random.value, Random.value, Random.value, 1.0f);
    Owner = owner;
  }
}
