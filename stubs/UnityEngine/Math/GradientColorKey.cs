// Part of the engine stand-in (UnityEngine): GradientColorKey, a colour key of the engine's Gradient.
using System;

namespace UnityEngine
{
	/// <summary>A colour key of a <see cref="Gradient"/>: a colour at a time in 0..1.</summary>
	[Serializable]
	public struct GradientColorKey
	{
		/// <summary>The key's colour (alpha ignored).</summary>
		public Color color;
		/// <summary>The key's time, 0..1.</summary>
		public float time;

		/// <summary>A colour key.</summary>
		public GradientColorKey(Color col, float time)
		{
			color = col;
			this.time = time;
		}
	}
}
