// Part of the engine stand-in (UnityEngine): NavMeshAgent. Navigation meshes compute nothing here: an agent's
// path is the straight line to its destination, in the horizontal plane at the agent's height (it keeps to the
// ground), and each frame the agent walks it at its speed (the game's animals wait to arrive), until it is
// there or stopped.
using System;
using System.Collections.Generic;

namespace UnityEngine.AI
{
	/// <summary>
	/// An agent that walks to its destination. After <see cref="Stop()"/> it stays put, and a new destination
	/// does not start it again until <see cref="Resume"/> (the engine's Stop/Resume rule of this era).
	/// </summary>
	public sealed class NavMeshAgent : Behaviour
	{
		private static readonly List<NavMeshAgent> live = new List<NavMeshAgent>();
		private static bool hooked;

		[SerializeField] private float m_Speed = 3.5f;
		[SerializeField] private float m_AngularSpeed = 120f;
		[NonSerialized] private Vector3 m_Destination;
		[NonSerialized] private bool m_HasPath;
		[NonSerialized] private bool m_Stopped;
		[NonSerialized] private Vector3 m_Velocity;

		/// <summary>The agent's top speed, in units a second.</summary>
		public float speed
		{
			get { return m_Speed; }
			set { m_Speed = value; }
		}

		/// <summary>How fast the agent moved in the last frame.</summary>
		public Vector3 velocity
		{
			get { return m_Velocity; }
		}

		/// <summary>The distance left along the path to the destination (0 without a path).</summary>
		public float remainingDistance
		{
			get { return m_HasPath ? Vector3.Distance(transform.position, m_Destination) : 0f; }
		}

		/// <summary>Sets the destination, taken at the agent's height; the path to it is the straight line.</summary>
		public bool SetDestination(Vector3 target)
		{
			m_Destination = new Vector3(target.x, transform.position.y, target.z);
			m_HasPath = true;
			return true;
		}

		/// <summary>Fills the path with the straight line from the agent to the target.</summary>
		public bool CalculatePath(Vector3 targetPosition, NavMeshPath path)
		{
			path.Set(new[] { transform.position, targetPosition }, NavMeshPathStatus.PathComplete);
			return true;
		}

		/// <summary>Stops the agent where it is (the old API).</summary>
		public void Stop()
		{
			m_Stopped = true;
			m_Velocity = Vector3.zero;
		}

		/// <summary>Stops the agent where it is (the old API; the flag is not needed here).</summary>
		public void Stop(bool stopUpdates)
		{
			Stop();
		}

		/// <summary>Lets a stopped agent walk its path again (the old API).</summary>
		public void Resume()
		{
			m_Stopped = false;
		}

		// ----- The engine's side -----

		internal override void OnEngineEnable()
		{
			if (!hooked)
			{
				hooked = true;
				PlayerLoop.PostLateUpdate += MoveAll;
			}

			if (!live.Contains(this))
			{
				live.Add(this);
			}
		}

		internal override void OnEngineDisable()
		{
			live.Remove(this);
			m_Velocity = Vector3.zero;
		}

		/// <summary>Forgets every agent (EngineHost.Reset).</summary>
		internal static void ResetAgents()
		{
			live.Clear();
		}

		private static void MoveAll()
		{
			float dt = Time.deltaTime;
			foreach (NavMeshAgent agent in live.ToArray())
			{
				if (!agent.destroyed && agent.liveEnabled)
				{
					agent.Walk(dt);
				}
			}
		}

		/// <summary>One frame's walk towards the destination, turning to face the way it goes.</summary>
		private void Walk(float dt)
		{
			if (!m_HasPath || m_Stopped || dt <= 0f)
			{
				m_Velocity = Vector3.zero;
				return;
			}

			Transform t = transform;
			Vector3 position = t.position;
			Vector3 toGo = m_Destination - position;
			float distance = toGo.magnitude;
			float step = Mathf.Min(m_Speed * dt, distance);
			if (step <= 0f)
			{
				m_Velocity = Vector3.zero;
				return;
			}

			Vector3 direction = toGo / distance;
			t.position = step >= distance ? m_Destination : position + direction * step;
			m_Velocity = direction * (step / dt);
			Vector3 facing = new Vector3(direction.x, 0f, direction.z);
			if (facing.sqrMagnitude > 1e-8f)
			{
				t.rotation = Quaternion.RotateTowards(t.rotation, Quaternion.LookRotation(facing), m_AngularSpeed * dt);
			}
		}
	}
}
