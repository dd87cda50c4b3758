// Part of the engine stand-in (UnityEngine): ParticleSystem.MinMaxGradient, a particle colour given as a
// colour, a gradient, or a random pick between two of them.
using System;

namespace UnityEngine
{
	/// <summary>How a <see cref="ParticleSystem.MinMaxGradient"/> gives its colour.</summary>
	public enum ParticleSystemGradientMode
	{
		Color = 0,
		Gradient = 1,
		TwoColors = 2,
		TwoGradients = 3,
		RandomColor = 4
	}

	public partial class ParticleSystem
	{
		/// <summary>
		/// A colour of a particle system: a colour, a gradient over the system's duration, or a random pick
		/// between two colours or two gradients.
		/// </summary>
		[Serializable]
		public struct MinMaxGradient
		{
			private ParticleSystemGradientMode m_Mode;
			private Gradient m_GradientMin;
			private Gradient m_GradientMax;
			private Color m_ColorMin;
			private Color m_ColorMax;

			public MinMaxGradient(Color color)
			{
				m_Mode = ParticleSystemGradientMode.Color;
				m_GradientMin = null;
				m_GradientMax = null;
				m_ColorMin = new Color(0f, 0f, 0f, 0f);
				m_ColorMax = color;
			}

			public MinMaxGradient(Color min, Color max)
			{
				m_Mode = ParticleSystemGradientMode.TwoColors;
				m_GradientMin = null;
				m_GradientMax = null;
				m_ColorMin = min;
				m_ColorMax = max;
			}

			public MinMaxGradient(Gradient gradient)
			{
				m_Mode = ParticleSystemGradientMode.Gradient;
				m_GradientMin = null;
				m_GradientMax = gradient;
				m_ColorMin = new Color(0f, 0f, 0f, 0f);
				m_ColorMax = new Color(0f, 0f, 0f, 0f);
			}

			public MinMaxGradient(Gradient min, Gradient max)
			{
				m_Mode = ParticleSystemGradientMode.TwoGradients;
				m_GradientMin = min;
				m_GradientMax = max;
				m_ColorMin = new Color(0f, 0f, 0f, 0f);
				m_ColorMax = new Color(0f, 0f, 0f, 0f);
			}

			public static implicit operator MinMaxGradient(Color color)
			{
				return new MinMaxGradient(color);
			}

			public static implicit operator MinMaxGradient(Gradient gradient)
			{
				return new MinMaxGradient(gradient);
			}

			public ParticleSystemGradientMode mode
			{
				get { return m_Mode; }
				set { m_Mode = value; }
			}

			/// <summary>The colour (the maximum colour of the random modes).</summary>
			public Color color
			{
				get { return m_ColorMax; }
				set { m_ColorMax = value; }
			}

			/// <summary>The gradient (the maximum gradient of the random modes).</summary>
			public Gradient gradient
			{
				get { return m_GradientMax; }
				set { m_GradientMax = value; }
			}

			/// <summary>The colour at normalised time (0..1 over the duration), halfway for the random modes.</summary>
			public Color Evaluate(float time)
			{
				return Evaluate(time, 0.5f);
			}

			public Color Evaluate(float time, float lerpFactor)
			{
				switch (m_Mode)
				{
					case ParticleSystemGradientMode.Gradient:
					case ParticleSystemGradientMode.RandomColor:
						return m_GradientMax != null ? m_GradientMax.Evaluate(m_Mode == ParticleSystemGradientMode.RandomColor ? lerpFactor : time) : new Color(1f, 1f, 1f, 1f);
					case ParticleSystemGradientMode.TwoColors:
						return Color.Lerp(m_ColorMin, m_ColorMax, lerpFactor);
					case ParticleSystemGradientMode.TwoGradients:
					{
						Color min = m_GradientMin != null ? m_GradientMin.Evaluate(time) : new Color(1f, 1f, 1f, 1f);
						Color max = m_GradientMax != null ? m_GradientMax.Evaluate(time) : new Color(1f, 1f, 1f, 1f);
						return Color.Lerp(min, max, lerpFactor);
					}
					default:
						return m_ColorMax;
				}
			}

			/// <summary>A colour for a new particle: random for the random modes.</summary>
			internal Color Sample(float time)
			{
				bool random = m_Mode != ParticleSystemGradientMode.Color && m_Mode != ParticleSystemGradientMode.Gradient;
				return Evaluate(time, random ? Random.value : 0.5f);
			}
		}
	}
}
