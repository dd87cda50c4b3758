/*
 * Wraps a WaypointNode reference as a Behavior Designer shared variable. Tasks can then pass one
 * node between them, for example from GetRandom to the Claim, IsClaimed and Release tasks.
 */
using System;
using JetBrains.Annotations;
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks {
    [Serializable]
    public class SharedWaypointNode : SharedVariable
	{
		[SerializeField]
        private WaypointNode mValue;
        public WaypointNode Value
        {
            get { return mValue; }
            set { mValue = value; }
        }

        public override object GetValue() {
            return mValue;
        }

        public override void SetValue(object value) {
            // The cast accepts null but throws InvalidCastException for any other type.
            mValue = (WaypointNode) value;
        }

        public override string ToString() {
            return mValue == null ? "null" : mValue.ToString();
        }

        /// <summary>
        /// The operator returns a new wrapper even when value is null, so the result itself is
        /// never null.
        /// </summary>
        [NotNull]
        public static implicit operator SharedWaypointNode(WaypointNode value) {
            var sharedVariable = new SharedWaypointNode();
            sharedVariable.SetValue(value);
            return sharedVariable;
        }
    }
}
