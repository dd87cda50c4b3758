/*
 * Base class whose virtual no-op handlers a subclass overrides before being handed to
 * State.Template to configure a state; it keeps the shared Data object, and GetData casts it to a
 * concrete reference type. StateGuard is a marker attribute that may be placed several times on
 * one method.
 */
using System;
using UnityEngine;

[AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
public class StateGuard : Attribute
{
    
}

public class StateTemplate<T> : IStateTemplate<T>
{
    public T Data { get; set; }

    public StateTemplate(T data)
    {
        Data = data;
    }

    //Handling Enter logic..
    public virtual void Enter(StateVisitor<T> visitor, string[] args)
    {
    }

    //Handling Exit logic..
    public virtual void Exit(StateVisitor<T> visitor)
    {
    }

    //Called each Update cycle..
    public virtual void Act(StateVisitor<T> visitor)
    {
    }

    //Called each FixedUpdate cycle..
    public virtual void FixedAct(StateVisitor<T> visitor)
    {
    }

    //On Controller Hit
    public virtual void OnControllerColliderHit(ControllerColliderHit hit, StateVisitor<T> visitor)
    {
    }

    //Collision
    public virtual void OnCollisionEnter(Collision collision, StateVisitor<T> visitor)
    {
    }

    /// <summary>
    /// State.Template binds none of the collision or trigger handlers, so these overrides run only
    /// if assigned to the state's public action properties.
    /// </summary>
    public virtual void OnCollisionStay(Collision collision, StateVisitor<T> visitor)
    {
    }

    public virtual void OnCollisionExit(Collision collision, StateVisitor<T> visitor)
    {
    }

    //Trigger..
    public virtual void OnTriggerEnter(Collider collider, StateVisitor<T> visitor)
    {
    }

    public virtual void OnTriggerStay(Collider collider, StateVisitor<T> visitor)
    {
    }

    public virtual void OnTriggerExit(Collider collider, StateVisitor<T> visitor)
    {
    }

    /// <summary>
    /// Throws instead of returning null when Data is null or not a U, so callers need no null
    /// check; the class constraint lets the as cast be used.
    /// </summary>
    protected U GetData<U>() where U : class
    {
        U val = Data as U;

        if (null == val)
        {
            throw new Exception("Can't convert Data into type " + typeof(U));
        }

        return val;
    }
}
