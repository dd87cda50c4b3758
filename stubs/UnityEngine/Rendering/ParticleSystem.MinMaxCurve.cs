// Part of the engine stand-in (UnityEngine): ParticleSystem.MinMaxCurve, a particle value (in the engine a
// constant, a curve, or a random pick between two of them; here a constant).
using System;

namespace UnityEngine
{
	public partial class ParticleSystem
	{
		/// <summary>
		/// A value of a particle system, given as a constant.
		/// </summary>
		[Serializable]
		public struct MinMaxCurve
		{
			private float m_ConstantMax;

			public MinMaxCurve(float constant)
			{
				m_ConstantMax = constant;
			}

			public static implicit operator MinMaxCurve(float constant)
			{
				return new MinMaxCurve(constant);
			}

			/// <summary>The constant (the same value as <see cref="constantMax"/>).</summary>
			public float constant
			{
				get { return m_ConstantMax; }
				set { m_ConstantMax = value; }
			}

			public float constantMax
			{
				get { return m_ConstantMax; }
				set { m_ConstantMax = value; }
			}
		}
	}
}
