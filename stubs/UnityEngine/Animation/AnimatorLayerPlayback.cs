// Part of the engine stand-in (UnityEngine): what an animator's layer is doing: its weight, the
// state it is in and how far that has played, and the state it is crossfading to.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// The running side of one animator layer.
	/// </summary>
	internal sealed class AnimatorLayerPlayback
	{
		internal readonly string name;
		internal readonly AnimatorControllerLayer data;
		internal float weight;
		internal AnimatorControllerState current;
		internal float currentTime;
		internal AnimatorControllerState next;
		internal float nextTime;
		internal float transitionElapsed;
		internal float transitionDuration;

		/// <summary>States played by name or hash that the controller does not define (length 1 second).</summary>
		internal readonly List<AnimatorControllerState> extra = new List<AnimatorControllerState>();

		internal AnimatorLayerPlayback(int index, AnimatorControllerLayer data)
		{
			this.data = data;
			name = data != null ? data.name : AnimatorControllerLayer.DefaultName(index);
			weight = data != null ? data.defaultWeight : (index == 0 ? 1f : 0f);
		}

		/// <summary>The state with that hash, of the controller's layer or played here before; null if none.</summary>
		internal AnimatorControllerState Find(int hash)
		{
			AnimatorControllerState state = data == null ? null : data.Find(hash);
			if (state != null)
			{
				return state;
			}

			foreach (AnimatorControllerState own in extra)
			{
				if (own.shortNameHash == hash || own.fullPathHash == hash)
				{
					return own;
				}
			}

			return null;
		}

		internal static AnimatorStateInfo Info(AnimatorControllerState state, float normalizedTime)
		{
			if (state == null)
			{
				return new AnimatorStateInfo();
			}

			return new AnimatorStateInfo(state.fullPathHash, state.shortNameHash, normalizedTime);
		}
	}
}
