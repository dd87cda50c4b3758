/*
 * Base of a hierarchical state machine: each state has a non-empty name, the object of type T it
 * works on, and the manager that contains it, where a null manager marks the root. Here AddState
 * does nothing and HasState and GetState report no match, so plain states act as leaves, while
 * managers override them and fill the shared children dictionary. Subclasses supply the Enter,
 * Exit, Act, FixedAct and Reason cycle; physics and gizmo callbacks default to no-ops.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Assertions;

[Serializable]
public abstract class FSMBaseState<T>
{
    /// <summary>
    /// Keyed by state name; stays empty unless an override of AddState fills it.
    /// </summary>
    protected Dictionary<string,FSMBaseState<T>> children;
    private T holder;

    /// <summary>
    /// Names are dictionary keys and path segments, so a null or empty name throws
    /// StateNameEmptyException. A null stateManager makes this state the root.
    /// </summary>
    protected FSMBaseState(string name, T holder, FSMManager<T> stateManager)
    {
        if (string.IsNullOrEmpty(name))
        {
            throw new StateNameEmptyException("State name is empty.");
        }
        children = new Dictionary<string, FSMBaseState<T>>(); 
        Name = name;
        this.holder = holder;
        StateManager = stateManager;
    }

    public string Name { get; private set; }
    public FSMManager<T> StateManager { get; private set; }
    public bool IsRoot { get { return StateManager == null; } }

    /// <summary>
    /// Depth-first search that returns the dotted path to stateToFind, or an empty string when
    /// nothing matches. Each level puts its own name in front except the root. Example: a root with
    /// child manager Move holding Walk; Walk matches itself and returns "Walk", Move returns
    /// "Move.Walk", and the root passes "Move.Walk" on unchanged.
    /// </summary>
    public virtual string FindState(string stateToFind)
    {
        foreach (var state in children.Values)
        {
            string findState = state.FindState(stateToFind);
            if (!string.IsNullOrEmpty(findState))
            {
                if (IsRoot)
                    return findState;
                return Name + "." + findState;
            }
        }
        // Children are checked first, so a descendant with the same name wins over this state.
        if (stateToFind == Name)
            return Name;
        return string.Empty;
    }

    public abstract void Enter();
    public abstract void Exit();
    public abstract void Act();
    public abstract void FixedAct();
    /// <summary>
    /// Returns the name of the state to move to; FSMManager treats the current state's own name as
    /// staying put.
    /// </summary>
    public abstract string Reason();

    public virtual void AddState(FSMBaseState<T> state) { }

    public virtual bool HasState(string state) { return false; }

    public virtual bool GetState(string stateName, out FSMBaseState<T> state)
    {
        state = null;
        return false;
    }

    #region Recording Physics
    public virtual void OnCollisionEnter(Collision col) { }
    public virtual void OnCollisionStay(Collision col) { }
    public virtual void OnCollisionExit(Collision col) { }
    public virtual void OnCollisionEnter() { }
    public virtual void OnCollisionStay() { }
    public virtual void OnCollisionExit() { }

    public virtual void OnTriggerEnter(Collider other) { }
    public virtual void OnTriggerStay(Collider other) { }
    public virtual void OnTriggerExit(Collider other) { }
    public virtual void OnTriggerEnter() { }
    public virtual void OnTriggerStay() { }
    public virtual void OnTriggerExit() { }

    public virtual void OnControllerColliderHit(ControllerColliderHit hit) { }
    #endregion

    public virtual void OnDrawGizmos() { }

    public virtual T GetHolder() { return holder; }
}

[Serializable]
public class StateNameEmptyException : Exception
{
    public StateNameEmptyException() { }
    public StateNameEmptyException(string message) : base(message) { }
    public StateNameEmptyException(string message, Exception inner) : base(message, inner) { }
    protected StateNameEmptyException(
        System.Runtime.Serialization.SerializationInfo info,
        System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
}

[Serializable]
public class StateAlreadyAddedException : Exception
{
    public StateAlreadyAddedException() { }
    public StateAlreadyAddedException(string message) : base(message) { }
    public StateAlreadyAddedException(string message, Exception inner) : base(message, inner) { }
    protected StateAlreadyAddedException(
        System.Runtime.Serialization.SerializationInfo info,
        System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
}
