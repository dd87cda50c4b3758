/*
 * Runs a set of named child states as one state, so managers nest into a tree where lifecycle
 * calls, physics callbacks and gizmo drawing go only to the current child at each level. The first
 * state added becomes current and is entered at once. Reason asks the current child for a target
 * name: a nested manager switches only among its direct children and hands any other name back to
 * its parent, while the root resolves the name through FindState and switches each manager along
 * the dotted path. Each switch exits the old state, enters the new one and raises OnStateChange.
 */
using System;

public class FSMManager<T> : FSMBaseState<T>
{
    /// <summary>
    /// Constant on, so each switch away from an existing state is logged with the frame count.
    /// </summary>
    private const bool DEBUG = true;

    private FSMBaseState<T> currentState;

    public FSMManager(string name, T holder, FSMManager<T> manager, params FSMBaseState<T>[] states) : this(name, holder, manager)
    {
        foreach (FSMBaseState<T> state in states)
            AddState(state);
    }

    public FSMManager(string name, T holder, FSMManager<T> manager) : base(name, holder, manager)
    {
    }

    public string CurrentStateName { get { return currentState != null ? currentState.Name : string.Empty; } }
    /// <summary>
    /// Set by ChangeState to the name of the state being left; it also has a public setter.
    /// </summary>
    public string LastStateName { get; set; }

    /// <summary>
    /// Raised after the new state's Enter with its name, including the automatic switch when the
    /// first state is added.
    /// </summary>
    public event Action<string> OnStateChange;

    /// <summary>
    /// Does nothing until a state is current; otherwise enters only the current child, which
    /// recurses if it is itself a manager.
    /// </summary>
    public override void Enter()
    {
        if (children.Count == 0 || currentState == null)
            return;
        currentState.Enter();
    }

    public override void Exit()
    {
        if (children.Count == 0 || currentState == null)
            return;
        currentState.Exit();
    }

    public override void Act()
    {
        // Don't do anything if either there are no states or there is no current state active.
        if (children.Count == 0 || currentState == null)
            return;
        currentState.Act();
    }

    public override void FixedAct()
    {
        if (children.Count == 0 || currentState == null)
            return;
        currentState.FixedAct();
    }

    /// <summary>
    /// Example: nested manager Move with current Walk. If Walk.Reason returns "Run" and Move holds
    /// Run, Move switches and returns its own name; if it returns "Jump", Move returns "Jump" and
    /// its parent deals with it. At the root, a name that HasState does not find is ignored.
    /// </summary>
    public override string Reason()
    {
        string reason = currentState.Reason();
        if (currentState.Name == reason)
            return Name;
        if (!IsRoot)
        {
            if (HasState(reason))
            {
                ChangeState(reason);
                return Name;
            }
            return reason;
        }
        // At the root, HasState looks at direct children and their direct children only.
        if (HasState(reason))
        {
            // At the root, the reason is resolved to its dotted path and each segment is switched
            // on by the manager that holds it.
            string findState = FindState(reason);
            if (!string.IsNullOrEmpty(findState))
            {
                string[] states = findState.Split('.');
                FSMManager<T> manager = this;
                foreach (string segment in states)
                {
                    // Segments the manager at that level does not hold are skipped, and after a
                    // leaf the cast gives null so any remaining segments are skipped too. Example
                    // "Move.Walk": the root switches to Move, then Move switches to Walk.
                    if (manager == null || !manager.children.ContainsKey(segment))
                        continue;
                    manager.ChangeState(segment);
                    manager = manager.children[segment] as FSMManager<T>;
                }
            }
        }
        return Name;
    }

    public override void AddState(FSMBaseState<T> state)
    {
        if (children.ContainsKey(state.Name))
        {
            throw new StateAlreadyAddedException("State already exists in this state machine.");
        }
        children.Add(state.Name, state);
        // The first state added becomes current immediately, so its Enter runs inside AddState,
        // before any Act.
        if (currentState == null)
        {
            ChangeState(state.Name);
        }
    }

    /// <summary>
    /// Changes the current state to the specified value, when the state exists.
    /// Only a single state name is accepted; otherwise nothing happens.
    /// </summary>
    public bool ChangeState(params string[] newStates)
    {
        // Throws when GetState does not know the name, returns false when it is already current,
        // and otherwise exits the old state, enters the new one and returns true.
        if (newStates.Length == 1)
        {
            string state = newStates[0];
            FSMBaseState<T> newState;
            bool hasState = GetState(state, out newState);

            if (!hasState)
                throw new Exception("State " + state + " doesn't exist in the state manager " + Name + ".");

            if (currentState != null)
            {
                // We don't have to switch the state, if it's already the current one.
                if (currentState.Name == state)
                {
                    return false;
                }
                // LastStateName is taken and Exit runs before currentState is replaced, so the old
                // state is still reachable here.
                LastStateName = currentState.Name;
                currentState.Exit();
            }
            // Logged before the swap so the message reads old → new.
            if (currentState != null && DEBUG) WelviDex.Logger.Logger.Log(UnityEngine.Time.frameCount + " [FSM] " + currentState.Name + " → " + state);
            currentState = newState;
            currentState.Enter();
            if (OnStateChange != null)
            {
                OnStateChange(currentState.Name);
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// Finds the state with the given name.
    /// </summary>
    /// <param name="stateName">State to find.</param>
    /// <param name="state">A reference to the found state, if it exists.</param>
    /// <returns>True, if the state was found, otherwise false.</returns>
    public override bool GetState(string stateName, out FSMBaseState<T> state)
    {
        // The root checks its direct children, then asks each child; child managers answer only
        // for their own direct children, so lookups reach two levels below the root. Non-root
        // managers see only their direct children.
        state = null;
        if (IsRoot)
        {
            if (children.ContainsKey(stateName))
            {
                state = children[stateName];
                return true;
            }
            foreach (var childState in children.Values)
            {
                if (childState.GetState(stateName, out state))
                    return true;
            }
        }
        else
        {
            if (children.ContainsKey(stateName))
            {
                state = children[stateName];
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Checks, if this state manager has the specified state or any deeper hierarchical state.
    /// </summary>
    /// <param name="state">The state's name to search for.</param>
    /// <returns>True, if a state with the same name has been found, otherwise false.</returns>
    public override bool HasState(string state)
    {
        // Same reach as GetState: the root looks two levels down, a nested manager only at its
        // direct children.
        if (IsRoot)
        {
            if (children.ContainsKey(state))
                return true;
            foreach (var child in children.Values)
            {
                if (child.HasState(state))
                    return true;
            }
        }
        else
        {
            return children.ContainsKey(state);
        }
        return false;
    }

    /// <summary>
    /// Each physics callback reaches only the current child; nested managers pass it on, so only
    /// states on the active path receive it.
    /// </summary>
    public override void OnCollisionEnter(UnityEngine.Collision col)
    {
        if (currentState != null)
            currentState.OnCollisionEnter(col);
    }

    public override void OnCollisionStay(UnityEngine.Collision col)
    {
        if (currentState != null)
            currentState.OnCollisionStay(col);
    }

    public override void OnCollisionExit(UnityEngine.Collision col)
    {
        if (currentState != null)
            currentState.OnCollisionExit(col);
    }

    public override void OnCollisionEnter()
    {
        if (currentState != null)
            currentState.OnCollisionEnter();
    }

    public override void OnCollisionStay()
    {
        if (currentState != null)
            currentState.OnCollisionStay();
    }

    public override void OnCollisionExit()
    {
        if (currentState != null)
            currentState.OnCollisionExit();
    }

    public override void OnTriggerEnter(UnityEngine.Collider other)
    {
        if (currentState != null)
            currentState.OnTriggerEnter(other);
    }

    public override void OnTriggerStay(UnityEngine.Collider other)
    {
        if (currentState != null)
            currentState.OnTriggerStay(other);
    }

    public override void OnTriggerExit(UnityEngine.Collider other)
    {
        if (currentState != null)
            currentState.OnTriggerExit(other);
    }

    public override void OnTriggerEnter()
    {
        if (currentState != null)
            currentState.OnTriggerEnter();
    }

    public override void OnTriggerStay()
    {
        if (currentState != null)
            currentState.OnTriggerStay();
    }

    public override void OnTriggerExit()
    {
        if (currentState != null)
            currentState.OnTriggerExit();
    }

    public override void OnDrawGizmos()
    {
        if (currentState != null)
            currentState.OnDrawGizmos();
    }

    public override void OnControllerColliderHit(UnityEngine.ControllerColliderHit hit)
    {
        if (currentState != null)
            currentState.OnControllerColliderHit(hit);
    }
}
