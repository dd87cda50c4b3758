// Part of the engine stand-in (UnityEngine): Gradient, the engine's colour ramp.
using System;

namespace UnityEngine
{
	/// <summary>
	/// A colour ramp over 0..1. The game only holds gradients; nothing here evaluates them.
	/// </summary>
	[Serializable]
	public class Gradient
	{
	}
}
