/*
 * An integer statistic whose stored value drops back to zero whenever a set comes more than
 * UpdateRate seconds after the last push.
 */
using System;
using WelviDex;
using UnityEngine;

[Serializable]
public class IntegerStat : StatBase<Int32>
{
	public override int Value
	{
		get
		{
			return base.Value;
		}
		protected set
		{
			base.Value = value;

			// Time.realtimeSinceStartup ignores time scale. Example: with UpdateRate 0.2 and
			// LastPushTime 10.0, a set at 10.3 stores the value, then records 10.3 and resets
			// Value to 0, since 0.3 > 0.2.
			float realTimeTicked = Time.realtimeSinceStartup;
			if( realTimeTicked - LastPushTime > UpdateRate )
			{
				LastPushTime = realTimeTicked;
				base.Value = 0;
			}
		}
	}

	public void Add(int value)
	{
	}
}
