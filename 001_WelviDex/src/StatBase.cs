/*
 * Base types for named statistics. The non-generic part holds the names, a tick rate and the last
 * push time, and passes statName to HeroStatsManager.AddStat on Start. The generic part stores a
 * typed value that subclasses override to reset on each push interval.
 */
using System;
using WelviDex;
using UnityEngine;

[Serializable]
public abstract class StatBase : MonoBehaviour
{
	public string statName;
	public string parameterName;

	[SerializeField]
	private float tickRate = 5f;

	private float lastPushTime;
	public virtual float LastPushTime
	{
		get
		{
			return lastPushTime;
		}
		set
		{
			lastPushTime = value;
		}
	}

	/// <summary>
	/// Seconds between pushes: the default tickRate of 5 gives 0.2. A tickRate of 0 gives float
	/// infinity, so the elapsed-time check in the subclasses never passes.
	/// </summary>
	public virtual float UpdateRate
	{
		get
		{
			return 1f / tickRate;
		}
	}
    
	/// <summary>
	/// An override that does not call base.Start skips the AddStat call.
	/// </summary>
	public virtual void Start()
	{
		HeroStatsManager.AddStat(statName);
	}
}

[Serializable]
public abstract class StatBase<T> : StatBase
{
	private T value;

	public virtual T Value
	{
		get
		{
			return this.value;
		}
		protected set
		{
			this.value = value;
		}
	}

    public override string ToString()
    {
        // The null test only matters for reference types. A value-type T always takes the ToString
        // branch.
        return Value != null ? Value.ToString() : string.Empty;
    }
}
