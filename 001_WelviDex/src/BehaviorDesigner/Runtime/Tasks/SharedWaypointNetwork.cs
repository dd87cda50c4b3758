/*
 * Wraps a WaypointNetwork reference as a Behavior Designer shared variable so tasks such as
 * GetRandom can read one network. Values go in through SetValue or Value and come out through
 * Value or GetValue.
 */
using System;
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks {
    [Serializable]
    public class SharedWaypointNetwork : SharedVariable
	{
		[SerializeField]
        private WaypointNetwork mValue;
        public WaypointNetwork Value
        {
            get { return mValue; }
            set { mValue = value; }
        }

        public override object GetValue() {
            return mValue;
        }

        public override void SetValue(object value) {
            // The cast accepts null but throws InvalidCastException for any other type.
            mValue = (WaypointNetwork) value;
        }

        public override string ToString() {
            return mValue == null ? "null" : mValue.ToString();
        }

        /// <summary>
        /// Each implicit conversion builds a new wrapper, so assigning a network this way does not
        /// share it with an existing variable.
        /// </summary>
        public static implicit operator SharedWaypointNetwork(WaypointNetwork value) {
            var sharedVariable = new SharedWaypointNetwork();
            sharedVariable.SetValue(value);
            return sharedVariable;
        }
    }
}
