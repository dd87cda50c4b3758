// Stand-in for Behavior Designer: the typed shared variable that the concrete Shared* types derive from.
using System;
using UnityEngine;

namespace BehaviorDesigner.Runtime
{
	/// <summary>
	/// A shared variable holding a value of type <typeparamref name="T"/>.
	/// </summary>
	[Serializable]
	public abstract class SharedVariable<T> : SharedVariable
	{
		[SerializeField]
		protected T mValue;

		public T Value
		{
			get { return mValue; }
			set { mValue = value; }
		}

		public override object GetValue()
		{
			return mValue;
		}

		public override void SetValue(object value)
		{
			mValue = (T)value;
		}

		public override string ToString()
		{
			return mValue == null ? "(null)" : mValue.ToString();
		}
	}
}
