// Stand-in for Behavior Designer: the base of shared variables (values a tree's tasks share by name).
using System;
using UnityEngine;

namespace BehaviorDesigner.Runtime
{
	/// <summary>
	/// A variable that tasks read and write. A shared one has a name on its tree, and every task
	/// field bound to that name holds the same variable.
	/// </summary>
	[Serializable]
	public abstract class SharedVariable
	{
		[SerializeField]
		private bool mIsShared;

		[SerializeField]
		private string mName;

		/// <summary>Whether the variable is one of its tree's named variables.</summary>
		public bool IsShared
		{
			get { return mIsShared; }
			set { mIsShared = value; }
		}

		/// <summary>The variable's name on its tree.</summary>
		public string Name
		{
			get { return mName; }
			set { mName = value; }
		}

		public abstract object GetValue();

		public abstract void SetValue(object value);

		/// <summary>A copy holding the same value (for a task copied onto another tree).</summary>
		internal SharedVariable Copy()
		{
			return (SharedVariable)MemberwiseClone();
		}
	}
}
