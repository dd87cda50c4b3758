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

			public MinMaxGradient startColor
			{
				get { return system.m_StartColor; }
				set { system.m_StartColor = value; }
			}
		}
	}
}
