// Part of the engine stand-in (UnityEngine): ParticleSystem — a particle emitter: its settings (modules and
// the legacy properties), play state and a real particle buffer (Emit adds, Get/SetParticles read and
// write it); particles are not simulated frame by frame.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>In which space particles live.</summary>
	public enum ParticleSystemSimulationSpace
	{
		Local = 0,
		World = 1,
		Custom = 2
	}

	/// <summary>
	/// A particle system. Play, Stop, Pause and Clear change its state; a system set to play on awake plays
	/// once its object is active. Emit adds particles with the start values, up to the maximum; Simulate
	/// ages and moves them; nothing else moves them.
	/// </summary>
	public partial class ParticleSystem : Component
	{
		[SerializeField] private float m_Duration = 5f;
		[SerializeField] private bool m_Looping = true;
		[SerializeField] private bool m_PlayOnAwake = true;
		[SerializeField] private MinMaxCurve m_StartLifetime = new MinMaxCurve(5f);
		[SerializeField] private MinMaxCurve m_StartSpeed = new MinMaxCurve(5f);
		[SerializeField] private MinMaxCurve m_StartSize = new MinMaxCurve(1f);
		[SerializeField] private MinMaxCurve m_StartRotationX = new MinMaxCurve(0f);
		[SerializeField] private MinMaxCurve m_StartRotationY = new MinMaxCurve(0f);
		[SerializeField] private MinMaxCurve m_StartRotation = new MinMaxCurve(0f);
		[SerializeField] private bool m_StartRotation3D;
		[SerializeField] private MinMaxGradient m_StartColor = new MinMaxGradient(new Color(1f, 1f, 1f, 1f));
		[SerializeField] private ParticleSystemSimulationSpace m_SimulationSpace = ParticleSystemSimulationSpace.Local;
		[SerializeField] private int m_MaxParticles = 1000;
		[SerializeField] private bool m_EmissionEnabled = true;
		[SerializeField] private MinMaxCurve m_RateOverTime = new MinMaxCurve(10f);

		[NonSerialized] private bool awakePending;
		[NonSerialized] private bool playing;
		[NonSerialized] private bool paused;
		[NonSerialized] private float playTime;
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
				paused = false;
				playTime = 0f;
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

		/// <summary>Starts (or resumes) the system, and its child systems.</summary>
		public void Play(bool withChildren)
		{
			foreach (ParticleSystem ps in Family(withChildren))
			{
				ps.awakePending = false;
				if (!ps.playing && !ps.paused)
				{
					ps.playTime = 0f;
				}

				ps.playing = true;
				ps.paused = false;
			}
		}

		public void Stop()
		{
			Stop(true);
		}

		/// <summary>Stops emitting; the particles there are stay until cleared.</summary>
		public void Stop(bool withChildren)
		{
			foreach (ParticleSystem ps in Family(withChildren))
			{
				ps.awakePending = false;
				ps.playing = false;
				ps.paused = false;
			}
		}

		public void Pause()
		{
			Pause(true);
		}

		public void Pause(bool withChildren)
		{
			foreach (ParticleSystem ps in Family(withChildren))
			{
				ps.Settle();
				ps.awakePending = false;
				if (ps.playing)
				{
					ps.playing = false;
					ps.paused = true;
				}
			}
		}

		public void Clear()
		{
			Clear(true);
		}

		/// <summary>Removes every particle.</summary>
		public void Clear(bool withChildren)
		{
			foreach (ParticleSystem ps in Family(withChildren))
			{
				ps.particles.Clear();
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

		public bool isPaused
		{
			get
			{
				Settle();
				return paused;
			}
		}

		/// <summary>The playback position in seconds.</summary>
		public float time
		{
			get { return playTime; }
			set { playTime = Math.Max(0f, value); }
		}

		// ----- Particles -----

		public void Emit(int count)
		{
			for (int i = 0; i < count && particles.Count < m_MaxParticles; i++)
			{
				particles.Add(NewParticle());
			}
		}

		private Particle NewParticle()
		{
			float t = m_Duration > 0f ? Mathf.Repeat(playTime, m_Duration) / m_Duration : 0f;
			bool world = m_SimulationSpace == ParticleSystemSimulationSpace.World;
			Transform tr = transform;
			Vector3 forward = world && tr != null ? tr.forward : new Vector3(0f, 0f, 1f);
			Particle p = new Particle();
			p.position = world && tr != null ? tr.position : new Vector3(0f, 0f, 0f);
			p.velocity = forward * m_StartSpeed.Sample(t);
			p.startLifetime = m_StartLifetime.Sample(t);
			p.remainingLifetime = p.startLifetime;
			p.startSize = m_StartSize.Sample(t);
			p.startColor = m_StartColor.Sample(t);
			if (m_StartRotation3D)
			{
				p.rotation3D = new Vector3(m_StartRotationX.Sample(t), m_StartRotationY.Sample(t), m_StartRotation.Sample(t)) * Mathf.Rad2Deg;
			}
			else
			{
				p.rotation = m_StartRotation.Sample(t) * Mathf.Rad2Deg;
			}

			p.axisOfRotation = new Vector3(0f, 0f, 1f);
			return p;
		}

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

		public void Simulate(float t)
		{
			Simulate(t, true, true);
		}

		public void Simulate(float t, bool withChildren)
		{
			Simulate(t, withChildren, true);
		}

		public void Simulate(float t, bool withChildren, bool restart)
		{
			Simulate(t, withChildren, restart, true);
		}

		/// <summary>
		/// Moves the system on by t seconds and leaves it paused: the particles age and move by their
		/// velocity, and those past their lifetime die (restart begins from an empty system at time 0).
		/// </summary>
		public void Simulate(float t, bool withChildren, bool restart, bool fixedTimeStep)
		{
			foreach (ParticleSystem ps in Family(withChildren))
			{
				ps.awakePending = false;
				if (restart)
				{
					ps.particles.Clear();
					ps.playTime = 0f;
				}

				ps.playTime += t;
				for (int i = ps.particles.Count - 1; i >= 0; i--)
				{
					Particle p = ps.particles[i];
					p.remainingLifetime -= t;
					if (p.remainingLifetime <= 0f)
					{
						ps.particles.RemoveAt(i);
						continue;
					}

					p.position += p.velocity * t;
					ps.particles[i] = p;
				}

				ps.playing = false;
				ps.paused = true;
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

		public float duration
		{
			get { return m_Duration; }
		}

		public bool loop
		{
			get { return m_Looping; }
			set { m_Looping = value; }
		}

		public bool playOnAwake
		{
			get { return m_PlayOnAwake; }
			set { m_PlayOnAwake = value; }
		}

		public float startLifetime
		{
			get { return m_StartLifetime.constant; }
			set { m_StartLifetime = new MinMaxCurve(value); }
		}

		public float startSpeed
		{
			get { return m_StartSpeed.constant; }
			set { m_StartSpeed = new MinMaxCurve(value); }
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
				m_StartRotation3D = false;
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
				m_StartRotation3D = true;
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
