// Part of the engine stand-in (UnityEngine): Keyframe, one key of the engine's AnimationCurve.
using System;

namespace UnityEngine
{
	/// <summary>One key of an <see cref="AnimationCurve"/>: a time, a value and the curve's slopes into and out of it.</summary>
	[Serializable]
	public struct Keyframe
	{
		private float m_Time;
		private float m_Value;
		private float m_InTangent;
		private float m_OutTangent;

		/// <summary>A key with flat tangents.</summary>
		public Keyframe(float time, float value)
		{
			m_Time = time;
			m_Value = value;
			m_InTangent = 0f;
			m_OutTangent = 0f;
		}

		/// <summary>A key with the given slopes into and out of it.</summary>
		public Keyframe(float time, float value, float inTangent, float outTangent)
		{
			m_Time = time;
			m_Value = value;
			m_InTangent = inTangent;
			m_OutTangent = outTangent;
		}

		/// <summary>The key's time.</summary>
		public float time
		{
			get { return m_Time; }
			set { m_Time = value; }
		}

		/// <summary>The curve's value at the key.</summary>
		public float value
		{
			get { return m_Value; }
			set { m_Value = value; }
		}

		/// <summary>The slope of the curve arriving at the key.</summary>
		public float inTangent
		{
			get { return m_InTangent; }
			set { m_InTangent = value; }
		}

		/// <summary>The slope of the curve leaving the key.</summary>
		public float outTangent
		{
			get { return m_OutTangent; }
			set { m_OutTangent = value; }
		}
	}
}
