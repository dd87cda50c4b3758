// Stand-in for Particle Playground: a particle system component.
using System;
using UnityEngine;

namespace ParticlePlayground
{
	/// <summary>
	/// A Particle Playground particle system. Plain: it keeps whether it emits and draws nothing. It is
	/// ready once it has started (the real one sets itself up then).
	/// </summary>
	public class PlaygroundParticlesC : MonoBehaviour
	{
		/// <summary>Whether new particles are emitted.</summary>
		public bool emit = true;

		[NonSerialized] private bool ready;

		/// <summary>True once the system has set itself up.</summary>
		public bool IsReady()
		{
			return ready;
		}

		/// <summary>Turns emission on or off.</summary>
		public void Emit(bool setEmission)
		{
			emit = setEmission;
		}

		private void Start()
		{
			ready = true;
		}
	}
}
