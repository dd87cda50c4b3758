// Part of the engine stand-in (UnityEngine): ParticleSystem.MainModule, the main settings of a particle system.
namespace UnityEngine
{
	public partial class ParticleSystem
	{
		/// <summary>
		/// The main settings of a particle system. A view on the system: a copy of the module still sets the
		/// system's values, as in the engine.
		/// </summary>
		public struct MainModule
		{
			private readonly ParticleSystem system;

			internal MainModule(ParticleSystem system)
			{
				this.system = system;
			}

			public float duration
			{
				get { return system.m_Duration; }
				set { system.m_Duration = value; }
			}

			public bool loop
			{
				get { return system.m_Looping; }
				set { system.m_Looping = value; }
			}

			public bool playOnAwake
			{
				get { return system.m_PlayOnAwake; }
				set { system.m_PlayOnAwake = value; }
			}

			public MinMaxCurve startLifetime
			{
				get { return system.m_StartLifetime; }
				set { system.m_StartLifetime = value; }
			}

			public MinMaxCurve startSpeed
			{
				get { return system.m_StartSpeed; }
				set { system.m_StartSpeed = value; }
			}

			public MinMaxCurve startSize
			{
				get { return system.m_StartSize; }
				set { system.m_StartSize = value; }
			}

			/// <summary>The start rotation in radians (about z when 3D).</summary>
			public MinMaxCurve startRotation
			{
				get { return system.m_StartRotation; }
				set { system.m_StartRotation = value; }
			}

			public MinMaxGradient startColor
			{
				get { return system.m_StartColor; }
				set { system.m_StartColor = value; }
			}

			public int maxParticles
			{
				get { return system.m_MaxParticles; }
				set { system.m_MaxParticles = value < 0 ? 0 : value; }
			}
		}
	}
}
