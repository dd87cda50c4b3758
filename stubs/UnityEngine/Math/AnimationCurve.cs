// Part of the engine stand-in (UnityEngine): AnimationCurve, the engine's keyed Hermite curve.
using System;

namespace UnityEngine
{
	/// <summary>
	/// A curve through keys sorted by time, evaluated as the engine does: a cubic Hermite segment between two keys
	/// from the left key's outTangent and the right key's inTangent (a step when either is infinite), and the end
	/// keys' values before the first key and after the last. The wrap modes are kept but not applied.
	/// </summary>
	[Serializable]
	public class AnimationCurve
	{
		private Keyframe[] m_Keys;
		private WrapMode m_PreWrapMode = WrapMode.ClampForever;
		private WrapMode m_PostWrapMode = WrapMode.ClampForever;

		/// <summary>A curve through the given keys.</summary>
		public AnimationCurve(params Keyframe[] keys)
		{
			m_Keys = SortedCopy(keys);
		}

		/// <summary>A curve with no keys (it evaluates to 0).</summary>
		public AnimationCurve()
		{
			m_Keys = new Keyframe[0];
		}

		/// <summary>A copy of the keys; setting replaces them (sorted by time).</summary>
		public Keyframe[] keys
		{
			get { return (Keyframe[])m_Keys.Clone(); }
			set { m_Keys = SortedCopy(value); }
		}

		/// <summary>The behaviour before the first key (kept only; evaluation clamps).</summary>
		public WrapMode preWrapMode
		{
			get { return m_PreWrapMode; }
			set { m_PreWrapMode = value; }
		}

		/// <summary>The behaviour after the last key (kept only; evaluation clamps).</summary>
		public WrapMode postWrapMode
		{
			get { return m_PostWrapMode; }
			set { m_PostWrapMode = value; }
		}

		/// <summary>The curve's value at time.</summary>
		public float Evaluate(float time)
		{
			int count = m_Keys.Length;
			if (count == 0)
			{
				return 0f;
			}
			if (count == 1 || time <= m_Keys[0].time)
			{
				return m_Keys[0].value;
			}
			if (time >= m_Keys[count - 1].time)
			{
				return m_Keys[count - 1].value;
			}
			int right = 1;
			while (right < count - 1 && m_Keys[right].time <= time)
			{
				right++;
			}
			return Interpolate(time, m_Keys[right - 1], m_Keys[right]);
		}

		/// <summary>A straight line from (timeStart, valueStart) to (timeEnd, valueEnd).</summary>
		public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
		{
			if (timeStart == timeEnd)
			{
				return new AnimationCurve(new Keyframe(timeStart, valueStart));
			}
			float tangent = (valueEnd - valueStart) / (timeEnd - timeStart);
			return new AnimationCurve(new Keyframe(timeStart, valueStart, 0f, tangent), new Keyframe(timeEnd, valueEnd, tangent, 0f));
		}

		/// <summary>An S-shaped curve from (timeStart, valueStart) to (timeEnd, valueEnd), flat at both ends.</summary>
		public static AnimationCurve EaseInOut(float timeStart, float valueStart, float timeEnd, float valueEnd)
		{
			if (timeStart == timeEnd)
			{
				return new AnimationCurve(new Keyframe(timeStart, valueStart));
			}
			return new AnimationCurve(new Keyframe(timeStart, valueStart, 0f, 0f), new Keyframe(timeEnd, valueEnd, 0f, 0f));
		}

		/// <summary>A flat curve of value from timeStart to timeEnd.</summary>
		public static AnimationCurve Constant(float timeStart, float timeEnd, float value)
		{
			return new AnimationCurve(new Keyframe(timeStart, value, 0f, 0f), new Keyframe(timeEnd, value, 0f, 0f));
		}

		private static Keyframe[] SortedCopy(Keyframe[] keys)
		{
			if (keys == null)
			{
				return new Keyframe[0];
			}
			Keyframe[] copy = (Keyframe[])keys.Clone();
			// Insertion sort: stable, and the arrays are short and usually already sorted.
			for (int i = 1; i < copy.Length; i++)
			{
				Keyframe key = copy[i];
				int j = i - 1;
				while (j >= 0 && copy[j].time > key.time)
				{
					copy[j + 1] = copy[j];
					j--;
				}
				copy[j + 1] = key;
			}
			return copy;
		}

		private static float Interpolate(float time, Keyframe lhs, Keyframe rhs)
		{
			if (float.IsInfinity(lhs.outTangent) || float.IsInfinity(rhs.inTangent) || float.IsNaN(lhs.outTangent) || float.IsNaN(rhs.inTangent))
			{
				return lhs.value;
			}
			float dx = rhs.time - lhs.time;
			float t;
			float m0;
			float m1;
			if (dx != 0f)
			{
				t = (time - lhs.time) / dx;
				m0 = lhs.outTangent * dx;
				m1 = rhs.inTangent * dx;
			}
			else
			{
				t = 0f;
				m0 = 0f;
				m1 = 0f;
			}
			float t2 = t * t;
			float t3 = t2 * t;
			float a = 2f * t3 - 3f * t2 + 1f;
			float b = t3 - 2f * t2 + t;
			float c = t3 - t2;
			float d = -2f * t3 + 3f * t2;
			return a * lhs.value + b * m0 + c * m1 + d * rhs.value;
		}
	}
}
