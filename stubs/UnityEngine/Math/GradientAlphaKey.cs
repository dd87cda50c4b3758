// Part of the engine stand-in (UnityEngine): GradientAlphaKey, an alpha key of the engine's Gradient.
using System;

namespace UnityEngine
{
	/// <summary>An alpha key of a <see cref="Gradient"/>: an alpha at a time in 0..1.</summary>
	[Serializable]
	public struct GradientAlphaKey
	{
		/// <summary>The key's alpha.</summary>
		public float alpha;
		/// <summary>The key's time, 0..1.</summary>
		public float time;

		/// <summary>An alpha key.</summary>
		public GradientAlphaKey(float alpha, float time)
		{
			this.alpha = alpha;
			this.time = time;
		}
	}
}
