// Part of the engine stand-in (UnityEngine): ParticleSystem.MinMaxGradient, a particle colour (in the engine a
// colour, a gradient, or a random pick between two of them; here a colour).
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
		/// A colour of a particle system, given as one colour.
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

			/// <summary>The colour (the maximum colour of the random modes).</summary>
			public Color color
			{
				get { return m_ColorMax; }
				set { m_ColorMax = value; }
			}
		}
	}
}
