// Part of the engine stand-in (UnityEngine): ParticleSystem.MinMaxGradient, a particle colour (in the engine a
// colour, a gradient, or a random pick between two of them; here a colour).
using System;

namespace UnityEngine
{
	public partial class ParticleSystem
	{
		/// <summary>
		/// A colour of a particle system, given as one colour.
		/// </summary>
		[Serializable]
		public struct MinMaxGradient
		{
			private Color m_ColorMax;

			public MinMaxGradient(Color color)
			{
				m_ColorMax = color;
			}

			/// <summary>The colour.</summary>
			public Color color
			{
				get { return m_ColorMax; }
				set { m_ColorMax = value; }
			}
		}
	}
}
