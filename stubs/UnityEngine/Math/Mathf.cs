// Part of the engine stand-in (UnityEngine): Mathf, the engine's float maths functions.
using System;

namespace UnityEngine
{
	/// <summary>
	/// The engine's float maths functions, with its quirks: <c>Sign(0) == 1</c>, <c>Round</c>/<c>RoundToInt</c> round
	/// halves to even, <c>Approximately</c> compares relative to the larger operand.
	/// </summary>
	public struct Mathf
	{
		/// <summary>3.14159274.</summary>
		public const float PI = (float)Math.PI;
		/// <summary>Positive infinity.</summary>
		public const float Infinity = float.PositiveInfinity;
		/// <summary>Degrees-to-radians factor.</summary>
		public const float Deg2Rad = PI * 2f / 360f;
		/// <summary>Radians-to-degrees factor.</summary>
		public const float Rad2Deg = 1f / Deg2Rad;
		/// <summary>The smallest positive float (denormal), as on the engine's desktop players.</summary>
		public static readonly float Epsilon = float.Epsilon;

		/// <summary>Sine of an angle in radians.</summary>
		public static float Sin(float f)
		{
			return (float)Math.Sin(f);
		}

		/// <summary>Cosine of an angle in radians.</summary>
		public static float Cos(float f)
		{
			return (float)Math.Cos(f);
		}

		/// <summary>Tangent of an angle in radians.</summary>
		public static float Tan(float f)
		{
			return (float)Math.Tan(f);
		}

		/// <summary>Square root.</summary>
		public static float Sqrt(float f)
		{
			return (float)Math.Sqrt(f);
		}

		/// <summary>Absolute value.</summary>
		public static float Abs(float f)
		{
			return Math.Abs(f);
		}

		/// <summary>The smaller of two values.</summary>
		public static float Min(float a, float b)
		{
			return a < b ? a : b;
		}

		/// <summary>The smaller of two values.</summary>
		public static int Min(int a, int b)
		{
			return a < b ? a : b;
		}

		/// <summary>The larger of two values.</summary>
		public static float Max(float a, float b)
		{
			return a > b ? a : b;
		}

		/// <summary>The largest of the values; 0 when there are none.</summary>
		public static float Max(params float[] values)
		{
			int len = values.Length;
			if (len == 0)
			{
				return 0f;
			}
			float m = values[0];
			for (int i = 1; i < len; i++)
			{
				if (values[i] > m)
				{
					m = values[i];
				}
			}
			return m;
		}

		/// <summary>The larger of two values.</summary>
		public static int Max(int a, int b)
		{
			return a > b ? a : b;
		}

		/// <summary>f raised to the power p.</summary>
		public static float Pow(float f, float p)
		{
			return (float)Math.Pow(f, p);
		}

		/// <summary>e raised to the power power.</summary>
		public static float Exp(float power)
		{
			return (float)Math.Exp(power);
		}

		/// <summary>Base-10 logarithm.</summary>
		public static float Log10(float f)
		{
			return (float)Math.Log10(f);
		}

		/// <summary>The largest integer not above f.</summary>
		public static float Floor(float f)
		{
			return (float)Math.Floor(f);
		}

		/// <summary>f rounded to the nearest integer, halves to even.</summary>
		public static float Round(float f)
		{
			return (float)Math.Round(f);
		}

		/// <summary>The smallest integer not below f.</summary>
		public static int CeilToInt(float f)
		{
			return (int)Math.Ceiling(f);
		}

		/// <summary>The largest integer not above f.</summary>
		public static int FloorToInt(float f)
		{
			return (int)Math.Floor(f);
		}

		/// <summary>f rounded to the nearest integer, halves to even.</summary>
		public static int RoundToInt(float f)
		{
			return (int)Math.Round(f);
		}

		/// <summary>1 when f is zero or positive, -1 when negative.</summary>
		public static float Sign(float f)
		{
			return f >= 0f ? 1f : -1f;
		}

		/// <summary>value limited to min..max.</summary>
		public static float Clamp(float value, float min, float max)
		{
			if (value < min)
			{
				value = min;
			}
			else if (value > max)
			{
				value = max;
			}
			return value;
		}

		/// <summary>value limited to min..max.</summary>
		public static int Clamp(int value, int min, int max)
		{
			if (value < min)
			{
				value = min;
			}
			else if (value > max)
			{
				value = max;
			}
			return value;
		}

		/// <summary>value limited to 0..1.</summary>
		public static float Clamp01(float value)
		{
			if (value < 0f)
			{
				return 0f;
			}
			if (value > 1f)
			{
				return 1f;
			}
			return value;
		}

		/// <summary>Interpolates between a and b by t clamped to 0..1.</summary>
		public static float Lerp(float a, float b, float t)
		{
			return a + (b - a) * Clamp01(t);
		}

		/// <summary>Interpolates between a and b by t without clamping.</summary>
		public static float LerpUnclamped(float a, float b, float t)
		{
			return a + (b - a) * t;
		}

		/// <summary>Interpolates between two angles in degrees the short way round, t clamped to 0..1.</summary>
		public static float LerpAngle(float a, float b, float t)
		{
			float delta = Repeat(b - a, 360f);
			if (delta > 180f)
			{
				delta -= 360f;
			}
			return a + delta * Clamp01(t);
		}

		/// <summary>Moves current towards target by at most maxDelta.</summary>
		public static float MoveTowards(float current, float target, float maxDelta)
		{
			if (Abs(target - current) <= maxDelta)
			{
				return target;
			}
			return current + Sign(target - current) * maxDelta;
		}

		/// <summary>Moves an angle in degrees towards target by at most maxDelta, the short way round.</summary>
		public static float MoveTowardsAngle(float current, float target, float maxDelta)
		{
			float deltaAngle = DeltaAngle(current, target);
			if (-maxDelta < deltaAngle && deltaAngle < maxDelta)
			{
				return target;
			}
			target = current + deltaAngle;
			return MoveTowards(current, target, maxDelta);
		}

		/// <summary>Interpolates between from and to with smoothing at the ends (t clamped to 0..1).</summary>
		public static float SmoothStep(float from, float to, float t)
		{
			t = Clamp01(t);
			t = -2f * t * t * t + 3f * t * t;
			return to * t + from * (1f - t);
		}

		/// <summary>Smoothly moves current towards target over about smoothTime seconds, using the frame's delta time.</summary>
		public static float SmoothDamp(float current, float target, ref float currentVelocity, float smoothTime)
		{
			return SmoothDamp(current, target, ref currentVelocity, smoothTime, Infinity, Time.deltaTime);
		}

		/// <summary>Smoothly moves current towards target with the engine's critically damped spring.</summary>
		public static float SmoothDamp(float current, float target, ref float currentVelocity, float smoothTime, float maxSpeed, float deltaTime)
		{
			smoothTime = Max(0.0001f, smoothTime);
			float omega = 2f / smoothTime;
			float x = omega * deltaTime;
			float exp = 1f / (1f + x + 0.48f * x * x + 0.235f * x * x * x);
			float change = current - target;
			float originalTo = target;
			float maxChange = maxSpeed * smoothTime;
			change = Clamp(change, -maxChange, maxChange);
			target = current - change;
			float temp = (currentVelocity + omega * change) * deltaTime;
			currentVelocity = (currentVelocity - omega * temp) * exp;
			float output = target + (change + temp) * exp;
			if (originalTo - current > 0f == output > originalTo)
			{
				output = originalTo;
				currentVelocity = (output - originalTo) / deltaTime;
			}
			return output;
		}

		/// <summary>t wrapped into 0..length.</summary>
		public static float Repeat(float t, float length)
		{
			return Clamp(t - Floor(t / length) * length, 0f, length);
		}

		/// <summary>t bounced back and forth between 0 and length.</summary>
		public static float PingPong(float t, float length)
		{
			t = Repeat(t, length * 2f);
			return length - Abs(t - length);
		}

		/// <summary>The shortest difference in degrees from current to target (-180..180).</summary>
		public static float DeltaAngle(float current, float target)
		{
			float delta = Repeat(target - current, 360f);
			if (delta > 180f)
			{
				delta -= 360f;
			}
			return delta;
		}

		/// <summary>True when a and b are within a tolerance relative to the larger of them.</summary>
		public static bool Approximately(float a, float b)
		{
			return Abs(b - a) < Max(0.000001f * Max(Abs(a), Abs(b)), Epsilon * 8f);
		}

		/// <summary>
		/// 2D Perlin noise in 0..1: Ken Perlin's improved gradient noise, shifted and scaled as the engine does
		/// (0.4652731 at whole-number points), deterministic and repeating every 256 units.
		/// </summary>
		public static float PerlinNoise(float x, float y)
		{
			float value = (PerlinNoiseRaw(x, y) + 0.69f) / (0.793f + 0.69f);
			return Clamp01(value);
		}

		private static readonly int[] Permutation =
		{
			151, 160, 137, 91, 90, 15, 131, 13, 201, 95, 96, 53, 194, 233, 7, 225, 140, 36, 103, 30, 69, 142, 8, 99, 37,
			240, 21, 10, 23, 190, 6, 148, 247, 120, 234, 75, 0, 26, 197, 62, 94, 252, 219, 203, 117, 35, 11, 32, 57, 177,
			33, 88, 237, 149, 56, 87, 174, 20, 125, 136, 171, 168, 68, 175, 74, 165, 71, 134, 139, 48, 27, 166, 77, 146,
			158, 231, 83, 111, 229, 122, 60, 211, 133, 230, 220, 105, 92, 41, 55, 46, 245, 40, 244, 102, 143, 54, 65, 25,
			63, 161, 1, 216, 80, 73, 209, 76, 132, 187, 208, 89, 18, 169, 200, 196, 135, 130, 116, 188, 159, 86, 164, 100,
			109, 198, 173, 186, 3, 64, 52, 217, 226, 250, 124, 123, 5, 202, 38, 147, 118, 126, 255, 82, 85, 212, 207, 206,
			59, 227, 47, 16, 58, 17, 182, 189, 28, 42, 223, 183, 170, 213, 119, 248, 152, 2, 44, 154, 163, 70, 221, 153,
			101, 155, 167, 43, 172, 9, 129, 22, 39, 253, 19, 98, 108, 110, 79, 113, 224, 232, 178, 185, 112, 104, 218, 246,
			97, 228, 251, 34, 242, 193, 238, 210, 144, 12, 191, 179, 162, 241, 81, 51, 145, 235, 249, 14, 239, 107, 49, 192,
			214, 31, 181, 199, 106, 157, 184, 84, 204, 176, 115, 121, 50, 45, 127, 4, 150, 254, 138, 236, 205, 93, 222, 114,
			67, 29, 24, 72, 243, 141, 128, 195, 78, 66, 215, 61, 156, 180
		};

		private static int Perm(int i)
		{
			return Permutation[i & 255];
		}

		private static float Fade(float t)
		{
			return t * t * t * (t * (t * 6f - 15f) + 10f);
		}

		private static float Grad(int hash, float x, float y)
		{
			int h = hash & 15;
			float u = h < 8 ? x : y;
			float v = h < 4 ? y : (h == 12 || h == 14 ? x : 0f);
			return ((h & 1) == 0 ? u : -u) + ((h & 2) == 0 ? v : -v);
		}

		private static float PerlinNoiseRaw(float x, float y)
		{
			float fx = (float)Math.Floor(x);
			float fy = (float)Math.Floor(y);
			int X = (int)fx & 255;
			int Y = (int)fy & 255;
			x -= fx;
			y -= fy;
			float u = Fade(x);
			float v = Fade(y);
			int a = Perm(X) + Y;
			int aa = Perm(a);
			int ab = Perm(a + 1);
			int b = Perm(X + 1) + Y;
			int ba = Perm(b);
			int bb = Perm(b + 1);
			float x1 = LerpUnclamped(Grad(Perm(aa), x, y), Grad(Perm(ba), x - 1f, y), u);
			float x2 = LerpUnclamped(Grad(Perm(ab), x, y - 1f), Grad(Perm(bb), x - 1f, y - 1f), u);
			return LerpUnclamped(x1, x2, v);
		}
	}
}
