/*
 * Moves a bird in one of two modes each frame: walking seeks Target, optionally snapping to the
 * ground by raycast, and flying climbs at a fixed rate while steering away from side obstacles.
 * StartWalking and StartFlying reset HasReachedTarget and pick the mode; Update then calls the
 * matching behavior, which refreshes HasReachedTarget. Disabling the component clears the mode, so
 * a start call is needed again after re-enabling.
 */
using System;
using System.Linq;
using WelviDex.Extensions;
using UnityEngine;

public class BirdAgent : MonoBehaviour {

  public enum BehaviorType
  {
    None = 0,
    Walking,
    Flying
  }

  #region Implementation

  #region Variables

  #region SerializedVariables

  [SerializeField]
  private float speed = 1f;

  [SerializeField]
  private float rotationSpeed = 1f;

  [SerializeField]
  private float roamMaxDistance = 0.1f;

  /// <summary>
  /// Hits all layers except layer 2.
  /// </summary>
  [SerializeField]
  private LayerMask groundMask = ~(1 << 2);

  [SerializeField]
  private float flightSpeed = 10f;

  [SerializeField]
  private float maxFlightDistance = 100f;

  [SerializeField]
  private bool rayCastGroundPositionOnMove = false;

  #endregion SerializedVariables

  #endregion Variables

  #region Properties

  public BehaviorType Behavior { get; set; }

  public Vector3 Velocity
  {
    get
    {
      return lastPosition - transform.position;
    }
  }

  public Vector3 Target { get; set; }

  public float Speed
  {
    get { return speed; }
    set { speed = value; }
  }

  public float RotationSpeed
  {
    get { return rotationSpeed; }
    set { rotationSpeed = value; }
  }

  public bool HasReachedTarget { get; private set; }

  #endregion Properties

  #region UnityCallbacks

  private Transform cachedTransform;

  private Vector3 lastPosition;

  void Awake()
  {
    cachedTransform = transform;
    Behavior = BehaviorType.None;
  }

  void OnDisable()
  {
    Behavior = BehaviorType.None;
  }

	/// <summary>
	/// Captures the facing and start point that FlyingBehavior steers from and measures distance
	/// against.
	/// </summary>
	public void StartFlying()  {
    horizontalDir = cachedTransform.forward;
    startFlyingPosition = cachedTransform.position;
    HasReachedTarget = false;
    Behavior = BehaviorType.Flying;
  }

  public void StartWalking()  {
    HasReachedTarget = false;
    Behavior = BehaviorType.Walking;
  }

  public void Update() {

    // With None nothing moves; walking keeps calling Seek even after arrival.
    if (Behavior == BehaviorType.Walking) {
      WalkingBehavior();
    } else if (Behavior == BehaviorType.Flying) {
      FlyingBehavior();
    }
  }

  private void WalkingBehavior() {
    HasReachedTarget = Seek();
  }

  private Vector3 startFlyingPosition = Vector3.zero;

  private Vector3 horizontalDir;

  private void FlyingBehavior() {
    AdjustHorizontalDirection();
    // Adding a unit up vector makes the bird climb; for a level horizontalDir the path rises at 45
    // degrees.
    Vector3 dir = (horizontalDir + Vector3.up).normalized;

    transform.position += dir * TimeManager.GlobalDeltaTime * flightSpeed;

    transform.LookAt(transform.position + dir);

    // Flight ends by distance from start, not by Target; with maxFlightDistance 100 that is past a
    // squared distance of 10000.
    HasReachedTarget = (startFlyingPosition - transform.position).sqrMagnitude > (maxFlightDistance * maxFlightDistance);
  }

  public bool Seek() {
    // Arrival compares the squared distance against roamMaxDistance.
    float currSqrMagnitude = (cachedTransform.position - Target).sqrMagnitude;
    if (currSqrMagnitude < roamMaxDistance) {
      return true;
    }

    Vector3 velocity = (Target - cachedTransform.position).Horizontal().normalized;
    Vector3 deltaMove = Vector3.ClampMagnitude(velocity * Speed * TimeManager.GlobalDeltaTime, currSqrMagnitude);

    // Move records lastPosition before moving, which Velocity reads.
    Move(deltaMove);
    this.Rotate(velocity);

    return false;
  }

  public void Move(Vector3 dir) {
    lastPosition = cachedTransform.position;

    if (rayCastGroundPositionOnMove) {
      cachedTransform.position = RaycastPosition(cachedTransform.position + dir, cachedTransform.position.y);
    } else {
      cachedTransform.position += dir;
    }
  }

  public void Rotate(Vector3 forward) {
    if (forward != Vector3.zero) {
      cachedTransform.rotation = Quaternion.Slerp(cachedTransform.rotation, Quaternion.LookRotation(forward, Vector3.up), RotationSpeed * TimeManager.GlobalDeltaTime);
    }
  }

  /// <summary>
  /// Casts down from above the candidate point; e.g. with both heights at 5, yRange is 1, so the
  /// ray spans y 6 to 4. With no hit the point is kept.
  /// </summary>
  private Vector3 RaycastPosition(Vector3 position, float lasty) {
    RaycastHit raycastHit;

    float maxHeight = 2;
    float yRange = Mathf.Max(maxHeight, lasty - position.y) * 0.5f;
    Vector3 downFromPoint = position + Vector3.up * yRange;

    if (Physics.Raycast(downFromPoint, Vector3.down, out raycastHit, yRange * 2f, groundMask, QueryTriggerInteraction.Ignore) && raycastHit.distance < yRange * 2f) {
      position = raycastHit.point;
    }

    return position;
  }

  private void AdjustHorizontalDirection() {
    RaycastHit hit;

    Vector3 sum = Vector3.zero;

    // An obstacle to one side within 10 units pushes the heading away with weight 1/distance, so a
    // wall 2 units right gives 0.5, scaled by deltaTime times 3.
    if (Physics.Raycast(transform.position, transform.right, out hit, 10f)) {
      sum += -transform.right * (!Mathf.Approximately(hit.distance, 0f) ? (1f / hit.distance) : 0f);
    }
    if (Physics.Raycast(transform.position, -transform.right, out hit, 10f)) {
      sum += transform.right * (!Mathf.Approximately(hit.distance, 0f) ? (1f / hit.distance) : 0f);
    }
    sum *= TimeManager.GlobalDeltaTime * 3f;

    horizontalDir += sum;
    horizontalDir.Normalize();
  }

  #endregion UnityCallbacks

  #endregion Implementation

}
