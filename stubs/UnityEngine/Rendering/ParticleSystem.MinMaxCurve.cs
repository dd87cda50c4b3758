// Part of the engine stand-in (UnityEngine): ParticleSystem.MinMaxCurve, a particle value given as a
// constant, a curve, or a random pick between two of them.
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
		/// A value of a particle system: a constant, a curve over the system's duration (times a multiplier),
		/// or a random pick between two constants or two curves.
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

			public MinMaxCurve(float min, float max)
			{
				m_Mode = ParticleSystemCurveMode.TwoConstants;
				m_CurveMultiplier = 0f;
				m_CurveMin = null;
				m_CurveMax = null;
				m_ConstantMin = min;
				m_ConstantMax = max;
			}

			public MinMaxCurve(float multiplier, AnimationCurve curve)
			{
				m_Mode = ParticleSystemCurveMode.Curve;
				m_CurveMultiplier = multiplier;
				m_CurveMin = null;
				m_CurveMax = curve;
				m_ConstantMin = 0f;
				m_ConstantMax = 0f;
			}

			public MinMaxCurve(float multiplier, AnimationCurve min, AnimationCurve max)
			{
				m_Mode = ParticleSystemCurveMode.TwoCurves;
				m_CurveMultiplier = multiplier;
				m_CurveMin = min;
				m_CurveMax = max;
				m_ConstantMin = 0f;
				m_ConstantMax = 0f;
			}

			public static implicit operator MinMaxCurve(float constant)
			{
				return new MinMaxCurve(constant);
			}

			public ParticleSystemCurveMode mode
			{
				get { return m_Mode; }
				set { m_Mode = value; }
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

			/// <summary>The curve (the maximum curve of the random modes).</summary>
			public AnimationCurve curve
			{
				get { return m_CurveMax; }
				set { m_CurveMax = value; }
			}

			/// <summary>The value at normalised time (0..1 over the duration), halfway between min and max for the random modes.</summary>
			public float Evaluate(float time)
			{
				return Evaluate(time, 0.5f);
			}

			/// <summary>The value at normalised time, at <paramref name="lerpFactor"/> between min and max for the random modes.</summary>
			public float Evaluate(float time, float lerpFactor)
			{
				switch (m_Mode)
				{
					case ParticleSystemCurveMode.Curve:
						return m_CurveMax != null ? m_CurveMax.Evaluate(time) * m_CurveMultiplier : 0f;
					case ParticleSystemCurveMode.TwoCurves:
					{
						float min = m_CurveMin != null ? m_CurveMin.Evaluate(time) : 0f;
						float max = m_CurveMax != null ? m_CurveMax.Evaluate(time) : 0f;
						return Mathf.Lerp(min, max, lerpFactor) * m_CurveMultiplier;
					}
					case ParticleSystemCurveMode.TwoConstants:
						return Mathf.Lerp(m_ConstantMin, m_ConstantMax, lerpFactor);
					default:
						return m_ConstantMax;
				}
			}

			/// <summary>A value for a new particle: random between min and max for the random modes.</summary>
			internal float Sample(float time)
			{
				bool random = m_Mode == ParticleSystemCurveMode.TwoConstants || m_Mode == ParticleSystemCurveMode.TwoCurves;
				return Evaluate(time, random ? Random.value : 0.5f);
			}
		}
	}
}
