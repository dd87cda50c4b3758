// Part of the engine stand-in (UnityEngine): ParticleSystem.EmissionModule, how fast a particle system emits.
namespace UnityEngine
{
	public partial class ParticleSystem
	{
		/// <summary>
		/// The emission settings of a particle system. A view on the system: a copy of the module still sets
		/// the system's values, as in the engine.
		/// </summary>
		public struct EmissionModule
		{
			private readonly ParticleSystem system;

			internal EmissionModule(ParticleSystem system)
			{
				this.system = system;
			}

			public bool enabled
			{
				get { return system.m_EmissionEnabled; }
				set { system.m_EmissionEnabled = value; }
			}

			/// <summary>Particles a second.</summary>
			public MinMaxCurve rateOverTime
			{
				get { return system.m_RateOverTime; }
				set { system.m_RateOverTime = value; }
			}

			/// <summary>The old name of <see cref="rateOverTime"/>.</summary>
			public MinMaxCurve rate
			{
				get { return system.m_RateOverTime; }
				set { system.m_RateOverTime = value; }
			}
		}
	}
}
