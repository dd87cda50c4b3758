// Part of the engine stand-in (UnityEngine): ParticleSystem.Particle, one particle of a system's buffer.
namespace UnityEngine
{
	public partial class ParticleSystem
	{
		/// <summary>
		/// One particle: where it is, how it moves, how long it has left, its size, colour and rotation
		/// (degrees).
		/// </summary>
		public struct Particle
		{
			private Vector3 m_Position;
			private Vector3 m_Velocity;
			private Vector3 m_Rotation;
			private Vector3 m_AxisOfRotation;

			public Vector3 position
			{
				get { return m_Position; }
				set { m_Position = value; }
			}

			public Vector3 velocity
			{
				get { return m_Velocity; }
				set { m_Velocity = value; }
			}

			/// <summary>The rotation about <see cref="axisOfRotation"/> in degrees.</summary>
			public float rotation
			{
				get { return m_Rotation.z; }
				set { m_Rotation = new Vector3(0f, 0f, value); }
			}

			public Vector3 axisOfRotation
			{
				get { return m_AxisOfRotation; }
				set { m_AxisOfRotation = value; }
			}

			/// <summary>The lifetime the particle was born with, in seconds.</summary>
			public float startLifetime { get; set; }

			/// <summary>Seconds before the particle dies.</summary>
			public float remainingLifetime { get; set; }
		}
	}
}
