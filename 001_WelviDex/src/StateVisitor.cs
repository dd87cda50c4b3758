/*
 * Runs a State tree: it holds the current state and, in updateList, that state's ancestors ordered
 * root-first, and forwards Update, FixedUpdate, collision, trigger and controller-hit calls to the
 * ancestors and then the current state. The constructor enters the ancestors top-down, then the
 * current state. Each Update acts, then either applies a state queued by ChangeState or follows
 * the current state's first firing transition, while InstantChangeState switches at once. Each
 * change exits and enters the states computed by State.TransitionWay and then raises
 * OnStateChange.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Profiling;

//An Anticorruption layer for StateMachines
public class StateVisitor<T>
{
	protected State<T> currentState;

    /// <summary>
    /// Set by ChangeState and consumed on the next Update; a second ChangeState before then
    /// overwrites the first.
    /// </summary>
    private State<T> queuedState;
    /// <summary>
    /// TransitionWay's output lists, reused for every change; they are created in the constructor
    /// after the initial entries.
    /// </summary>
    private List<State<T>> exits;
	private List<State<T>> entries;

	private readonly string[] EmptyArgs = new string[0];
	/// <summary>
	/// Ancestors of the current state, root first, not including the current state itself; rebuilt
	/// whenever CurrentState is set.
	/// </summary>
	protected List<State<T>> updateList = new List<State<T>>();

	public event Action<State<T>> OnStateChange;

	protected State<T> Root { get; set; }

	public State<T> CurrentState
	{
		get { return currentState; }
		protected set
		{
			// GetParents gives nearest-first, so reversing makes it root-first: with current B
			// under root>A the list becomes [root, A].
			value.GetParents(updateList);

			updateList.Reverse();

			currentState = value;
		}
	}

	public string LastStateName { get; private set; }

	public StateVisitor(State<T> root, State<T> currentState = null)
	{
		Root = root;

		if (currentState != null)
		{
			CurrentState = currentState;
		}
		else
		{
			// Without a given state the root is current and updateList is empty, so only the root
			// is entered.
			CurrentState = Root;
		}

		LastStateName = CurrentState.Name;

		// entering ancestors from root to current
		foreach (State<T> ancestor in updateList)
		{
			//Enter each parent...
			ancestor.DoEnter(this, EmptyArgs);
		}

		entries = new List<State<T>>();
		exits = new List<State<T>>();

		CurrentState.DoEnter(this, EmptyArgs);
	}

	public void Update()
	{
        if (CurrentState != null)
		{
			//Act on all parents in stack..
			for (int i = 0; i < updateList.Count; i++)
			{
				var state = updateList[i];

				state.DoAct(this);
			}
			
			CurrentState.DoAct(this);

			// A queued change takes priority, and transitions are not evaluated in that Update;
			// queued changes carry no arguments.
			if (queuedState != null)
			{
				var queued = queuedState;
				// Cleared before switching, so a ChangeState made inside the exit or enter
				// callbacks stays queued for the next Update.
				queuedState = null;
				InternalChangeState(queued, EmptyArgs);
			}
			else
			{
				State<T> next;
				string[] transArgs;
				if (CurrentState.Evaluate(out next, out transArgs))
				{
					InternalChangeState(next, transArgs);
				}
			}
		}
    }
	
	/// <summary>
	/// Will change state on next Update.
	/// </summary>
	public bool ChangeState(string name)
	{
		State<T> destination;
		if (Root.FindState(name, out destination))
		{
			ChangeState(destination);
			return true;
		}

		return false;
	}

	/// <summary>
	/// Will change state on next Update.
	/// </summary>
	public void ChangeState(State<T> nextState)
	{
		// Nothing is exited or entered until Update runs, and Update does nothing while
		// CurrentState is null.
		queuedState = nextState;
	}


	/// <summary>
	/// Changes state immediately.
	/// </summary>
	public bool InstantChangeState(string name)
	{
		State<T> destination;
		if (Root.FindState(name, out destination))
		{
			InstantChangeState(destination);
			return true;
		}

		return false;
	}

	public void InstantChangeState(State<T> state)
	{
		InternalChangeState(state, EmptyArgs);
	    // Cleared after the switch, so both a change queued earlier and any ChangeState made in
	    // these exit or enter callbacks are dropped.
	    queuedState = null;
	}

    private void InternalChangeState(State<T> nextState, string[] args)
	{
		State<T>.TransitionWay(CurrentState, nextState, exits, entries);

		for (int i = 0; i < exits.Count; i++)
		{
			var s = exits[i];
            
			s.DoExit(this);
		}

		for (int i = 0; i < entries.Count; i++)
		{
			var s = entries[i];

			s.DoEnter(this, args);
		}

		// Records the state being left, which CameFrom compares against.
		LastStateName = CurrentState.Name;

		// Entries run before this assignment, so exit and enter callbacks still see the old
		// current state and updateList.
		CurrentState = nextState;

        if (null != OnStateChange) OnStateChange(CurrentState);
	}

	public bool IsInState(string stateName)
	{
		// Names are compared case-insensitively against the current state and each ancestor, so
		// being in a child also counts as being in its parents.
		if (CurrentState.Name.Equals(stateName, StringComparison.OrdinalIgnoreCase))
		{
			return true;
		}

		for (int i = 0; i < updateList.Count; i++)
		{
			State<T> s = updateList[i];
			if (s.Name.Equals(stateName, StringComparison.OrdinalIgnoreCase))
			{
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Without searchChildren it checks the previous state's exact name; with it, it is true when
	/// the previous state is the named state or any descendant found through Root.FindChild. Both
	/// checks are case-sensitive, unlike IsInState.
	/// </summary>
	private bool CameFrom(string stateName, bool searchChildren = false)
	{
		if (!searchChildren)
		{
			return LastStateName == stateName;
		}

		State<T> s;
		if (Root.FindChild(stateName, out s))
		{
			if (s.Name == LastStateName)
			{
				return true;
			}

			if (s.FindChild(LastStateName))
			{
				return true;
			}
		}

		return false;
	}

    /// <summary>
    /// FixedUpdate and the collision, trigger and hit forwarders use the same order as Update,
    /// ancestors root-first and then the current state, but none of them evaluates transitions.
    /// </summary>
    public void FixedUpdate()
	{
		if (CurrentState != null)
		{
			for (int i = 0; i < updateList.Count; i++)
			{
				var state = updateList[i];

				state.DoFixedAct(this);
			}

			CurrentState.DoFixedAct(this);
		}
	}

	public void OnCollisionEnter(Collision col)
	{
		if (CurrentState != null)
		{
			for (int i = 0; i < updateList.Count; i++)
			{
				var state = updateList[i];

				state.DoOnCollisionEnter(col, this);
			}

			CurrentState.DoOnCollisionEnter(col, this);
		}
	}

	public void OnCollisionStay(Collision col)
	{
		if (CurrentState != null)
		{
			for (int i = 0; i < updateList.Count; i++)
			{
				var state = updateList[i];

				state.DoOnCollisionStay(col, this);
			}

			CurrentState.DoOnCollisionStay(col, this);
		}
	}

	public void OnCollisionExit(Collision col)
	{
		if (CurrentState != null)
		{
			for (int i = 0; i < updateList.Count; i++)
			{
				var state = updateList[i];

				state.DoOnCollisionExit(col, this);
			}

			CurrentState.DoOnCollisionExit(col, this);
		}
	}

	/// <summary>
	/// The parameterless overloads here and for triggers below do nothing.
	/// </summary>
	public void OnCollisionEnter()
	{
	}

	public void OnCollisionStay()
	{
	}

	public void OnCollisionExit()
	{
	}

	//Trigger
	public void OnTriggerEnter(Collider other)
	{
		if (CurrentState != null)
		{
			for (int i = 0; i < updateList.Count; i++)
			{
				var state = updateList[i];

				state.DoOnTriggerEnter(other, this);
			}

			CurrentState.DoOnTriggerEnter(other, this);
		}
	}

	public void OnTriggerStay(Collider other)
	{
		if (CurrentState != null)
		{
			for (int i = 0; i < updateList.Count; i++)
			{
				var state = updateList[i];

				state.DoOnTriggerStay(other, this);
			}

			CurrentState.DoOnTriggerStay(other, this);
		}
	}

	public void OnTriggerExit(Collider other)
	{
		if (CurrentState != null)
		{
			for (int i = 0; i < updateList.Count; i++)
			{
				var state = updateList[i];

				state.DoOnTriggerExit(other, this);
			}

			CurrentState.DoOnTriggerExit(other, this);
		}
	}

	public void OnTriggerEnter()
	{
	}

	public void OnTriggerStay()
	{
	}

	public void OnTriggerExit()
	{
	}

	public void OnControllerColliderHit(ControllerColliderHit hit)
	{
		if (CurrentState != null)
		{
			for (int i = 0; i < updateList.Count; i++)
			{
				var state = updateList[i];

				state.DoOnControllerColliderHit(hit, this);
			}

			CurrentState.DoOnControllerColliderHit(hit, this);
		}
	}
}
