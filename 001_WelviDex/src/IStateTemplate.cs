using UnityEngine;

/// <summary>
/// A state of a state machine over <typeparamref name="T"/>: entered, acted each frame and fixed
/// step, exited, and told of the collisions and triggers of its owner.
/// </summary>
public interface IStateTemplate<T>
{
    T Data { get; set; }

    void Enter(StateVisitor<T> visitor, string[] args);

    void Exit(StateVisitor<T> visitor);

    void Act(StateVisitor<T> visitor);

    void FixedAct(StateVisitor<T> visitor);

    void OnControllerColliderHit(ControllerColliderHit hit, StateVisitor<T> visitor);

    void OnCollisionEnter(Collision collision, StateVisitor<T> visitor);

    void OnCollisionStay(Collision collision, StateVisitor<T> visitor);

    void OnCollisionExit(Collision collision, StateVisitor<T> visitor);

    void OnTriggerEnter(Collider collider, StateVisitor<T> visitor);

    void OnTriggerStay(Collider collider, StateVisitor<T> visitor);

    void OnTriggerExit(Collider collider, StateVisitor<T> visitor);
}
