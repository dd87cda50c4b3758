// Part of the engine stand-in (UnityEngine): Random, the engine's global seedable random number source.
using System;

namespace UnityEngine
{
	/// <summary>
	/// The engine's global random numbers, backed by <see cref="System.Random"/>: the same seed given to
	/// <see cref="InitState"/> gives the same sequence. Unseeded, it starts from the clock, as the engine does.
	/// </summary>
	public static class Random
	{
		private const int FloatSteps = 1 << 24;
		private static readonly object Gate = new object();
		private static int s_Seed = Environment.TickCount;
		private static System.Random s_Random = new System.Random(s_Seed);

		/// <summary>Restarts the sequence from a seed.</summary>
		public static void InitState(int seed)
		{
			lock (Gate)
			{
				s_Seed = seed;
				s_Random = new System.Random(seed);
			}
		}

		/// <summary>A number in 0..1, both ends included.</summary>
		public static float value
		{
			get { return NextFloat(); }
		}

		/// <summary>A number in min..max, both ends included.</summary>
		public static float Range(float min, float max)
		{
			float t = NextFloat();
			return min + (max - min) * t;
		}

		/// <summary>
		/// A whole number from min (included) to max (excluded); min when they are equal; in (max, min] when max is
		/// below min, as in the engine.
		/// </summary>
		public static int Range(int min, int max)
		{
			if (min == max)
			{
				return min;
			}
			lock (Gate)
			{
				if (min < max)
				{
					return (int)(min + s_Random.NextInt64((long)max - min));
				}
				return (int)(min - s_Random.NextInt64((long)min - max));
			}
		}

		/// <summary>A point inside or on the sphere of radius 1, uniformly spread.</summary>
		public static Vector3 insideUnitSphere
		{
			get { return RandomUnitVector() * (float)Math.Pow(NextFloat(), 1.0 / 3.0); }
		}

		/// <summary>A point on the sphere of radius 1, uniformly spread.</summary>
		public static Vector3 onUnitSphere
		{
			get { return RandomUnitVector(); }
		}

		/// <summary>A point inside or on the circle of radius 1, uniformly spread.</summary>
		public static Vector2 insideUnitCircle
		{
			get
			{
				float theta = Range(0f, 2f * Mathf.PI);
				float radius = (float)Math.Sqrt(NextFloat());
				return new Vector2(radius * (float)Math.Cos(theta), radius * (float)Math.Sin(theta));
			}
		}

		private static float NextFloat()
		{
			lock (Gate)
			{
				return s_Random.Next(FloatSteps + 1) / (float)FloatSteps;
			}
		}

		private static Vector3 RandomUnitVector()
		{
			float z = Range(-1f, 1f);
			float a = Range(0f, 2f * Mathf.PI);
			float r = (float)Math.Sqrt(1f - z * z);
			return new Vector3(r * (float)Math.Cos(a), r * (float)Math.Sin(a), z);
		}
	}
}
