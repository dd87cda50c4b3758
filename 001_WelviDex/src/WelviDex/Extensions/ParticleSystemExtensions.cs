using UnityEngine;

namespace WelviDex.Extensions
{
	/// <summary>
	/// Helpers on particle systems.
	/// </summary>
	public static class ParticleSystemExtensions
	{
		/// <summary>
		/// Sets the number of particles emitted per second.
		/// </summary>
		public static void SetEmissionRate(this ParticleSystem particleSystem, float rate)
		{
			var emission = particleSystem.emission;
			emission.rateOverTime = rate;
		}

		/// <summary>
		/// Turns emission on or off; particles already out live on.
		/// </summary>
		public static void EnableEmission(this ParticleSystem particleSystem, bool enabled)
		{
			var emission = particleSystem.emission;
			emission.enabled = enabled;
		}
	}
}
