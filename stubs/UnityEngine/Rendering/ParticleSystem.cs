// Part of the engine stand-in (UnityEngine): ParticleSystem — a particle emitter: its settings (modules and
// the legacy properties), play state and a real particle buffer (Get/SetParticles read and write it);
// particles are not simulated.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// A particle system. Play and Stop change its state; a system set to play on awake plays once its
	/// object is active. Its particles are those SetParticles set, up to the maximum; nothing moves them.
	/// </summary>
	public partial class ParticleSystem : Component
	{
		[SerializeField] private bool m_PlayOnAwake = true;
		[SerializeField] private MinMaxCurve m_StartLifetime = new MinMaxCurve(5f);
		[SerializeField] private MinMaxCurve m_StartSize = new MinMaxCurve(1f);
		[SerializeField] private MinMaxCurve m_StartRotationX = new MinMaxCurve(0f);
		[SerializeField] private MinMaxCurve m_StartRotationY = new MinMaxCurve(0f);
		[SerializeField] private MinMaxCurve m_StartRotation = new MinMaxCurve(0f);
		[SerializeField] private MinMaxGradient m_StartColor = new MinMaxGradient(new Color(1f, 1f, 1f, 1f));
		[SerializeField] private int m_MaxParticles = 1000;
		[SerializeField] private bool m_EmissionEnabled = true;
		[SerializeField] private MinMaxCurve m_RateOverTime = new MinMaxCurve(10f);

		[NonSerialized] private bool awakePending;
		[NonSerialized] private bool playing;
		[NonSerialized] private readonly List<Particle> particles = new List<Particle>();

		internal override void OnAttached()
		{
			awakePending = true;
		}

		/// <summary>Plays the system on awake once its object is first seen active (as the engine does on activation).</summary>
		private void Settle()
		{
			if (!awakePending || gameObject == null || !gameObject.activeInHierarchy)
			{
				return;
			}

			awakePending = false;
			if (m_PlayOnAwake)
			{
				playing = true;
			}
		}

		private IEnumerable<ParticleSystem> Family(bool withChildren)
		{
			if (!withChildren || gameObject == null)
			{
				return new[] { this };
			}

			return gameObject.GetComponentsInChildren<ParticleSystem>(true);
		}

		// ----- Play state -----

		public void Play()
		{
			Play(true);
		}

		/// <summary>Starts the system, and its child systems.</summary>
		public void Play(bool withChildren)
		{
			foreach (ParticleSystem ps in Family(withChildren))
			{
				ps.awakePending = false;
				ps.playing = true;
			}
		}

		public void Stop()
		{
			Stop(true);
		}

		/// <summary>Stops emitting; the particles stay.</summary>
		public void Stop(bool withChildren)
		{
			foreach (ParticleSystem ps in Family(withChildren))
			{
				ps.awakePending = false;
				ps.playing = false;
			}
		}

		public bool isPlaying
		{
			get
			{
				Settle();
				return playing;
			}
		}

		// ----- Particles -----

		/// <summary>Copies the living particles into the array (as many as fit); returns how many.</summary>
		public int GetParticles(Particle[] particles)
		{
			if (particles == null)
			{
				throw new ArgumentNullException("particles");
			}

			int count = Math.Min(particles.Length, this.particles.Count);
			this.particles.CopyTo(0, particles, 0, count);
			return count;
		}

		/// <summary>Replaces the particles with the first <paramref name="size"/> of the array (at most the maximum).</summary>
		public void SetParticles(Particle[] particles, int size)
		{
			if (particles == null)
			{
				throw new ArgumentNullException("particles");
			}

			int count = Math.Min(Math.Min(size, particles.Length), m_MaxParticles);
			this.particles.Clear();
			for (int i = 0; i < count; i++)
			{
				this.particles.Add(particles[i]);
			}
		}

		// ----- Modules -----

		public MainModule main
		{
			get { return new MainModule(this); }
		}

		public EmissionModule emission
		{
			get { return new EmissionModule(this); }
		}

		// ----- The legacy properties (before the modules) -----

		public float startLifetime
		{
			get { return m_StartLifetime.constant; }
			set { m_StartLifetime = new MinMaxCurve(value); }
		}

		public float startSize
		{
			get { return m_StartSize.constant; }
			set { m_StartSize = new MinMaxCurve(value); }
		}

		/// <summary>The start rotation in radians.</summary>
		public float startRotation
		{
			get { return m_StartRotation.constant; }
			set
			{
				m_StartRotation = new MinMaxCurve(value);
			}
		}

		/// <summary>The start rotation about each axis in radians.</summary>
		public Vector3 startRotation3D
		{
			get { return new Vector3(m_StartRotationX.constant, m_StartRotationY.constant, m_StartRotation.constant); }
			set
			{
				m_StartRotationX = new MinMaxCurve(value.x);
				m_StartRotationY = new MinMaxCurve(value.y);
				m_StartRotation = new MinMaxCurve(value.z);
			}
		}

		public Color startColor
		{
			get { return m_StartColor.color; }
			set { m_StartColor = new MinMaxGradient(value); }
		}

		public int maxParticles
		{
			get { return m_MaxParticles; }
			set { m_MaxParticles = Math.Max(0, value); }
		}

		/// <summary>The emission rate over time (the constant of the emission module's rate).</summary>
		public float emissionRate
		{
			get { return m_RateOverTime.constantMax; }
			set { m_RateOverTime = new MinMaxCurve(value); }
		}
	}
}
