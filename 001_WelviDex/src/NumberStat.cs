/*
 * A float statistic whose stored value is reset to zero whenever a set comes more than UpdateRate
 * seconds after the last push, as in IntegerStat.
 */
using System;
using WelviDex;
using UnityEngine;

[Serializable]
public class NumberStat : StatBase<float>
{
	public override float Value
	{
		get
		{
			return base.Value;
		}
		protected set
		{
			base.Value = value;

			float realTimeTicked = Time.realtimeSinceStartup;
			if( realTimeTicked - LastPushTime > UpdateRate )
			{
				LastPushTime = realTimeTicked;
				base.Value = 0f;
			}
		}
	}

    public void Add(float value)
    {
    }

    public void Set(float value)
    {
    }
}
