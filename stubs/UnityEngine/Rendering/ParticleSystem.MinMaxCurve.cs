// Part of the engine stand-in (UnityEngine): ParticleSystem.MinMaxCurve, a particle value (in the engine a
// constant, a curve, or a random pick between two of them; here a constant).
using System;

namespace UnityEngine
{
	/// <summary>How a <see cref="ParticleSystem.MinMaxCurve"/> gives its value.</summary>
	public enum ParticleSystemCurveMode
	{
		Constant = 0,
		Curve = 1,
		TwoCurves = 2,
		TwoConstants = 3
	}

	public partial class ParticleSystem
	{
		/// <summary>
		/// A value of a particle system, given as a constant.
		/// </summary>
		[Serializable]
		public struct MinMaxCurve
		{
			private ParticleSystemCurveMode m_Mode;
			private float m_CurveMultiplier;
			private AnimationCurve m_CurveMin;
			private AnimationCurve m_CurveMax;
			private float m_ConstantMin;
			private float m_ConstantMax;

			public MinMaxCurve(float constant)
			{
				m_Mode = ParticleSystemCurveMode.Constant;
				m_CurveMultiplier = 0f;
				m_CurveMin = null;
				m_CurveMax = null;
				m_ConstantMin = 0f;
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
