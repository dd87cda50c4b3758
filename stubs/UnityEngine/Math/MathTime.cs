// Part of the engine stand-in (UnityEngine): the frame delta time that SmoothDamp reads by default (the engine's Time.deltaTime).
using System;

namespace UnityEngine
{
	/// <summary>
	/// The hook through which the maths types read the frame's delta time when a caller leaves it out
	/// (the engine's default argument <c>Time.deltaTime</c>). <c>Time</c> re-points <see cref="DeltaTime"/> at itself.
	/// </summary>
	internal static class MathTime
	{
		/// <summary>Answers the current frame's delta time; 0.02 until <c>Time</c> sets it.</summary>
		internal static Func<float> DeltaTime { get; set; } = () => 0.02f;

		/// <summary>The current frame's delta time, read through <see cref="DeltaTime"/>.</summary>
		internal static float GetDeltaTime()
		{
			Func<float> deltaTime = DeltaTime;
			return deltaTime != null ? deltaTime() : 0.02f;
		}
	}
}
