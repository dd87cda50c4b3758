/*
 * Audio aspect whose ping sets a countdown run by a coroutine on the owner; while the countdown is
 * above zero the aspect counts as pinging.
 */
using UnityEngine;
using System.Collections;
using System;

[System.Serializable]
public class AudioAspect : Aspect {
  [SerializeField]
  private float pingTime;

  public float PingTime {
    get { return pingTime; }
  }

  public override void Init(Entity owner) {
    Name = "Audio Aspect";
    Size = 1;
    PositionOffset = Vector3.zero;
    Color = new Color(UnityEngine.Random.value, UnityEngine.Random.value, UnityEngine.Random.value, 1.0f);
    Owner = owner;
  }

  public bool IsPinging() {
    return pingTime > 0;
  }

  /// <summary>
  /// Changes Size only when size is given; a ping during an active one only lengthens the remaining
  /// time, never shortens it.
  /// </summary>
  public void Ping(float duration, float? size = default(float?)) {
    if (!default(float?).Equals(size)) {
      Size = size.Value;
    }

    if (IsPinging()) {
      if (duration > pingTime) {
        pingTime = duration;
      }
    } else {
      Owner.StartCoroutine(DoPing(duration));
    }
  }

  private IEnumerator DoPing(float duration) {
    pingTime = duration;

    while (pingTime > 0) {
      yield return new WaitForEndOfFrame();

      pingTime -= TimeManager.GlobalDeltaTime;
    }

    pingTime = 0;
  }
}
