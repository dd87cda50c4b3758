// Part of the engine stand-in (UnityEngine): a state of an animator controller, as the host defines
// it (name, length and the behaviours on it).
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// One state of a controller layer: the engine's asset data the host provides.
	/// </summary>
	internal sealed class AnimatorControllerState
	{
		internal readonly string name;
		internal readonly int shortNameHash;
		internal readonly int fullPathHash;
		internal readonly float length;
		internal readonly List<StateMachineBehaviour> behaviours = new List<StateMachineBehaviour>();

		internal AnimatorControllerState(string layerName, string name, float length)
		{
			this.name = name;
			shortNameHash = Animator.StringToHash(name);
			fullPathHash = Animator.StringToHash(layerName + "." + name);
			this.length = length;
		}

		/// <summary>A state known only by its hash (played by hash, never defined).</summary>
		internal AnimatorControllerState(int hash)
		{
			name = null;
			shortNameHash = hash;
			fullPathHash = hash;
			length = 1f;
		}
	}
}
