/*
 * Hierarchical state node for a state machine over data of type T. States form a tree through
 * AddChild, hold optional callbacks filled in by the fluent Enter, Exit, Act and FixedAct setters
 * or by a StateTemplate, and own outgoing transitions created with To. Evaluate picks the first
 * transition that fires. TransitionWay uses the common ancestor of two states to work out which
 * states to exit bottom-up and which to enter top-down, and StateVisitor drives these Do calls
 * while tracking the active state.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Profiling;
using Debug = UnityEngine.Debug;
using WelviDex;
using WelviDex.Logger;

/// <typeparam name="T">Data type to hold or control in this State</typeparam>
public class State<T>
{
    private readonly List<State<T>> children = new List<State<T>>();
    private readonly List<Transition<T>> transitions = new List<Transition<T>>();
    /// <summary>
    /// Shared zero-length array returned by Evaluate when nothing fires, so callers never receive
    /// null arguments.
    /// </summary>
    private static readonly string[] EmptyArgs = new string[0];

    public State(string name, T data)
    {
        Name = name;
        Data = data;

        // Each construction, including every child made by AddChild, calls the pool's Prewarm
        // again.
        ListPool<State<T>>.Prewarm(15, 10);
    }

    public string Name { get; private set; }

    protected T Data { get; set; }

    private List<State<T>> Children
    {
        get { return children; }
    }

    private List<Transition<T>> Transitions
    {
        get { return transitions; }
    }

    /// <summary>
    /// Null for a root state; only AddChild sets it, which links the tree used by every parent walk
    /// below.
    /// </summary>
    private State<T> Parent { get; set; }

    private bool IsRoot
    {
        get { return Parent == null; }
    }

    public float LastTimeEnter { get; private set; }
    public float LastTimeAct { get; private set; }
    public float LastTimeExit { get; private set; }

    /// <summary>
    /// Seconds of scaled game time since the last DoEnter; before any entry LastTimeEnter is 0, so
    /// this equals Time.time.
    /// </summary>
    public float TimeInState
    {
        get { return Time.time - LastTimeEnter; }
    }

    /// <summary>
    /// Only the enter callback receives string arguments, taken from the firing transition's Args
    /// or an empty array.
    /// </summary>
    private Action<StateVisitor<T>, string[]> EnterAction { get; set; }

    private Action<StateVisitor<T>> ExitAction { get; set; }

    private Action<StateVisitor<T>> ActAction { get; set; }

    private Action<StateVisitor<T>> FixedActAction { get; set; }

    //Collision
    public Action<Collision, StateVisitor<T>> OnCollisionEnterAction { get; set; }

    public Action<Collision, StateVisitor<T>> OnCollisionStayAction { get; set; }

    public Action<Collision, StateVisitor<T>> OnCollisionExitAction { get; set; }

    //Trigger
    public Action<Collider, StateVisitor<T>> OnTriggerEnterAction { get; set; }

    public Action<Collider, StateVisitor<T>> OnTriggerStayAction { get; set; }

    public Action<Collider, StateVisitor<T>> OnTriggerExitAction { get; set; }


    //CharacterController
    private Action<ControllerColliderHit, StateVisitor<T>> OnControllerColliderHitAction { get; set; }


    #region Engine Callbacks


    /// <summary>
    /// The time is stamped before the callback runs, so TimeInState reads 0 inside the enter
    /// callback.
    /// </summary>
    public void DoEnter(StateVisitor<T> visitor, string[] args)
    {
        LastTimeEnter = Time.time;
        if (EnterAction != null) EnterAction(visitor, args);
    }

    public void DoExit(StateVisitor<T> visitor)
    {
        LastTimeExit = Time.time;
        if (ExitAction != null) ExitAction(visitor);
    }

    public void DoAct(StateVisitor<T> visitor)
    {
        LastTimeAct = Time.time;
        if (ActAction != null) ActAction(visitor);
    }

    public void DoFixedAct(StateVisitor<T> visitor)
    {
        // Unlike DoAct, fixed acting records no timestamp.
        if (FixedActAction != null) FixedActAction(visitor);
    }

    public void DoOnControllerColliderHit(ControllerColliderHit hit, StateVisitor<T> visitor)
    {
        if (OnControllerColliderHitAction != null) OnControllerColliderHitAction(hit, visitor);
    }

    public void DoOnCollisionEnter(Collision collision, StateVisitor<T> visitor)
    {
        if (OnCollisionEnterAction != null) OnCollisionEnterAction(collision, visitor);
    }

    public void DoOnCollisionStay(Collision collision, StateVisitor<T> visitor)
    {
        if (OnCollisionStayAction != null) OnCollisionStayAction(collision, visitor);
    }

    public void DoOnCollisionExit(Collision collision, StateVisitor<T> visitor)
    {
        if (OnCollisionExitAction != null) OnCollisionExitAction(collision, visitor);
    }

    public void DoOnTriggerEnter(Collider collider, StateVisitor<T> visitor)
    {
        if (OnTriggerEnterAction != null) OnTriggerEnterAction(collider, visitor);
    }

    public void DoOnTriggerStay(Collider collider, StateVisitor<T> visitor)
    {
        if (OnTriggerStayAction != null) OnTriggerStayAction(collider, visitor);
    }

    public void DoOnTriggerExit(Collider collider, StateVisitor<T> visitor)
    {
        if (OnTriggerExitAction != null) OnTriggerExitAction(collider, visitor);
    }

    #endregion
    
    #region Settings

    /// <summary>
    /// Each setter replaces any earlier callback rather than chaining them, and returns this so
    /// configuration calls can be chained.
    /// </summary>
    public State<T> Enter(Action<StateVisitor<T>, string[]> action)
    {
        EnterAction = action;
        return this;
    }

    public State<T> Exit(Action<StateVisitor<T>> action)
    {
        ExitAction = action;
        return this;
    }

    public State<T> Act(Action<StateVisitor<T>> action)
    {
        ActAction = action;
        return this;
    }

    public State<T> FixedAct(Action<StateVisitor<T>> action)
    {
        FixedActAction = action;
        return this;
    }

    public State<T> OnControllerColliderHit(Action<ControllerColliderHit, StateVisitor<T>> action)
    {
        OnControllerColliderHitAction = action;
        return this;
    }

    

    /// <summary>
    /// Binds the template's enter, exit, act, fixed-act and controller-hit methods; the collision
    /// and trigger hooks are left as they are and can only be set through the public properties.
    /// </summary>
    public State<T> Template(StateTemplate<T> stateTemplate)
    {
        Enter(stateTemplate.Enter);
        Exit(stateTemplate.Exit);
        Act(stateTemplate.Act);
        FixedAct(stateTemplate.FixedAct);
        OnControllerColliderHit(stateTemplate.OnControllerColliderHit);
        return this;
    }

    #endregion

    public State<T> AddChild(string name)
    {
        // A null or empty name returns null instead of a child; otherwise the child shares this
        // state's Data.
        if (string.IsNullOrEmpty(name)) return null;

        State<T> child = new State<T>(name, Data);
        Children.Add(child);
        child.Parent = this;
        return child;
    }

    /// <summary>
    /// Pre-order depth-first search: this state is checked before its children, and the first match
    /// in child order wins.
    /// </summary>
    public bool FindChild(string name, out State<T> state)
    {
        state = null;
        if (Name == name)
        {
            state = this;
            return true;
        }
        foreach (State<T> c in Children)
        {
            if (c.FindChild(name, out state))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Same pre-order search, reporting only whether a match exists.
    /// </summary>
    public bool FindChild(string name)
    {
        if (Name == name)
        {
            return true;
        }
        foreach (State<T> c in Children)
        {
            if (c.FindChild(name))
            {
                return true;
            }
        }
        return false;
    }

    public Transition<T> To(State<T> state)
    {
        Transition<T> transition = new Transition<T>(this, state);
        // Transitions are evaluated in the order they are added, so the first one created has
        // priority.
        Transitions.Add(transition);
        return transition;
    }

    public void GetParents(List<State<T>> parents)
    {
        // The list is cleared and then filled nearest-first, so for root>A>B called on B it
        // becomes [A, root].
        parents.Clear();

        State<T> s = Parent;

        while (s != null)
        {
            parents.Add(s);
            s = s.Parent;
        }
    }

    public State<T> FindCommonAncestor(State<T> other)
    {
        return FindCommonAncestor(this, other);
    }

    /// <summary>
    /// Searches children before itself, unlike FindChild, so a descendant sharing this state's name
    /// is returned ahead of this state.
    /// </summary>
    public bool FindState(string name, out State<T> state)
    {
        state = null;

        //Search in children
        for (int i = 0; i < Children.Count; i++)
        {
            State<T> c = Children[i];

            if (c.FindState(name, out state))
            {
                return true;
            }
        }

        //Search in self.
        if (Name == name)
        {
            state = this;
            return true;
        }

        return false;
    }

    /// <param name="exits">Should be empty if passed in.</param>
    /// <param name="entries">Should be empty if passed in.</param>
    public static void TransitionWay(State<T> from, State<T> destination, List<State<T>> exits,
        List<State<T>> entries)
    {
        // For the tree root>A>A1 plus root>B, going from A1 to B gives root as the common
        // ancestor, exits [A1, A] and entries [B]; the common ancestor and everything above it are
        // neither exited nor entered.
        exits.Clear();
        entries.Clear();

        // When from and destination are the same state, common is that state and both lists stay
        // empty, so a self-transition runs no exit or enter.
        State<T> common = FindCommonAncestor(from, destination);

        // Pooled scratch lists are filled, copied into the caller's lists and released, so the
        // caller's lists never go to the pool.
        List<State<T>> exi = ListPool<State<T>>.Claim();
        List<State<T>> enti = ListPool<State<T>>.Claim();

        //Walk to destination..
        State<T> s = destination;
        while (s != common)
        {
            enti.Add(s);
            s = s.Parent;
        }

        // Entries were gathered from the destination upward, so reversing them puts parents before
        // children.
        enti.Reverse();

        //Walk to origin..
        s = from;
        // Exits keep child-first order, so inner states leave before their parents.
        while (s != common)
        {
            exi.Add(s);
            s = s.Parent;
        }

        exits.AddRange(exi);
        entries.AddRange(enti);

        ListPool<State<T>>.Release(exi);
        ListPool<State<T>>.Release(enti);
    }

    /// <summary>
    /// Only strict ancestors are compared: for root&gt;A&gt;A1, both (A1, A) and (A, A1) give root,
    /// not A, so TransitionWay exits and re-enters A.
    /// </summary>
    public static State<T> FindCommonAncestor(State<T> s1, State<T> s2)
    {
        if (s1 == s2) return s1;

        List<State<T>> l1 = ListPool<State<T>>.Claim();
        GetParents(s1, l1);

        // Starting from s2's parent means s2 itself is never a candidate; if s2 is a root the loop
        // never runs and null is returned.
        State<T> start = s2.Parent;
        while (start != null)
        {
            foreach (State<T> s in l1)
            {
                if (s == start)
                {
                    ListPool<State<T>>.Release(l1);
                    return start;
                }
            }

            start = start.Parent;
        }

        ListPool<State<T>>.Release(l1);

        // Reached only when no shared ancestor was found, so start is null here and the
        // TransitionWay walks run up past each root.
        return start;
    }

    public static List<State<T>> GetParents(State<T> state, List<State<T>> parents)
    {
        parents.Clear();

        State<T> s = state.Parent;

        while (s != null)
        {
            parents.Add(s);
            s = s.Parent;
        }
        return parents;
    }


    /// <summary>
    /// Checks transitions in insertion order and stops at the first whose Evaluate returns true; a
    /// transition without a guard never fires.
    /// </summary>
    public bool Evaluate(out State<T> nextState, out string[] args)
    {
        nextState = null;
        args = EmptyArgs;
        for (int i = 0; i < Transitions.Count; i++)
        {
            Transition<T> trans = Transitions[i];
            if (trans.Evaluate(this))
            {
                nextState = trans.To;
                args = trans.Arguments;
                return true;
            }
        }
        return false;
    }
}
