/*
 * Wraps a List<Vector3> as a Behavior Designer shared variable so tasks can pass lists of points
 * to each other. SetValue and Value store the list reference, so every task bound to the variable
 * works on the same list instance.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks
{
    [Serializable]
	public class SharedVector3List : SharedVariable
	{
		[SerializeField]
		private List<Vector3> mValue;
		public List<Vector3> Value {
			get { return mValue; }
			set { mValue = value; }
		}

        public override object GetValue()
        {
            return mValue;
        }
        
        public override void SetValue(object value)
        {
            // The cast accepts null but throws InvalidCastException for any object that is not a
            // List<Vector3>.
            mValue = (List<Vector3>)value;
        }
        
        public override string ToString()
        {
            // Shows the list size, e.g. a list of three points prints as "3 Vector3s".
            return mValue == null ? "null" : mValue.Count + " Vector3s";
        }
        
        /// <summary>
        /// Lets a task field be assigned a plain list directly; each conversion creates a new
        /// wrapper around that list.
        /// </summary>
        public static implicit operator SharedVector3List(List<Vector3> value)
        {
            var sharedVariable = new SharedVector3List();
            sharedVariable.SetValue(value);
            return sharedVariable;
        }
	}
}
