/*
 * Small extension helpers for Unity types, each independent of the others. They cover mixer
 * snapshots, camera frustum corners, reading and adding components, colour channels, enum flags,
 * weighted random choice, rect bounds, strings, transform space conversion and vector axis
 * masking. None of them keep state between calls.
 */
using System;

using UnityEngine;
using System.Collections.Generic;

using UnityEngine.Audio;

namespace WelviDex.Extensions
{
	public static class AudioMixerExtensions
	{
		/// <summary>
		/// A snapshot name that is not found is ignored without error.
		/// </summary>
		public static void TransitionToSnapshot(this AudioMixer mixer, string snapshotName, float transitionTime = 0f)
		{
			var snapshot = mixer.FindSnapshot(snapshotName);
			if (snapshot != null)
			{
				snapshot.TransitionTo(transitionTime);
			}
		}
	}

	public static class CameraExtensions
	{
		/// <summary>
		/// Returns the four corners of the view rectangle at the given distance in front of the
		/// camera, in world space. The field of view is used as the vertical angle, and the width
		/// comes from the aspect ratio. For example, FOV 90 at distance 10 gives a half height of
		/// tan(45°)·10 = 10, and with aspect 2 a half width of 20.
		/// </summary>
		public static ClipPlane CameraClipPlanePoints(this Camera camera, float distance)
		{
			var tr = camera.transform;
			var offset = tr.position;
			float halfFOV = camera.fieldOfView * 0.5f * Mathf.Deg2Rad;
			float aspect = camera.aspect;

			float height = Mathf.Tan(halfFOV) * distance;
			float width = height * aspect;

			return new ClipPlane
			{
				LowerRight = offset + tr.forward * distance + tr.right * width - tr.up * height,
				LowerLeft = offset + tr.forward * distance - tr.right * width - tr.up * height,
				UpperRight = offset + tr.forward * distance + tr.right * width + tr.up * height,
				UpperLeft = offset + tr.forward * distance - tr.right * width + tr.up * height
			};
		}
	}

	/// <summary>
	/// Being a struct, Offset called on a copy, such as a value just returned from a property,
	/// changes only that copy.
	/// </summary>
	public struct ClipPlane
	{
		public Vector3 UpperLeft { get; set; }
		public Vector3 UpperRight { get; set; }
		public Vector3 LowerLeft { get; set; }
		public Vector3 LowerRight { get; set; }
		public Vector3 Middle => (UpperLeft + UpperRight + LowerRight + LowerLeft) * 0.25f;
		public Vector3 MiddleLeft => (UpperLeft + LowerLeft) * 0.5f;
		public Vector3 MiddleRight => (UpperRight + LowerRight) * 0.5f;

		public void Offset(Vector3 offset)
		{
			this.UpperLeft += offset;
			this.UpperRight += offset;
			this.LowerLeft += offset;
			this.LowerRight += offset;
		}

		/// <summary>
		/// True for a default-constructed plane, where all four corners are zero.
		/// </summary>
		public bool IsEmpty()
		{
			return this.UpperLeft == Vector3.zero && this.UpperRight == Vector3.zero && this.LowerLeft == Vector3.zero
				   && this.LowerRight == Vector3.zero;
		}
	}

	public static class CharacterControllerExtensions
	{
		/// <summary>
		/// Uses the controller's center, so the result is in the controller's local space, not
		/// world space.
		/// </summary>
		public static Vector3 Bottom(this CharacterController controller)
		{
			return controller.center + Vector3.down * controller.height * 0.5f;
		}
		
		public static Vector3 Top(this CharacterController controller)
		{
			return controller.center + Vector3.up * controller.height * 0.5f;
		}
	}

	public static class ColorExtensions
	{
		public static Color WithRed(this Color c, float r) => new Color(r, c.g, c.b, c.a);
		public static Color WithGreen(this Color c, float g) => new Color(c.r, g, c.b, c.a);
		public static Color WithBlue(this Color c, float b) => new Color(c.r, c.g, b, c.a);
		public static Color WithAlpha(this Color c, float alpha) => new Color(c.r, c.g, c.b, alpha);
	}

	public static class ComponentExtensions
	{
		public static T GetOrAddComponent<T>(this Component child) where T : Component
		{
			T result = child.GetComponent<T>();
			if (result == null)
			{
				result = child.gameObject.AddComponent<T>();
			}
			return result;
		}
	}

	public static class EnumExtensions
	{
		/// <summary>
		/// Checks if the value has the flag.
		/// </summary>
		/// <returns><c>true</c> if has the specified type value; otherwise, <c>false</c>.</returns>
		/// <param name="type">Type.</param>
		/// <param name="value">Value.</param>
		public static bool Has<T>(this Enum type, T value)
		{
			// The values are unboxed as int, so an enum with another underlying type throws, and
			// the catch turns that into false. For example, 0b0110 with 0b0010 gives true. A value
			// of 0 is always reported as present.
			try
			{
				return ((int) (object) type & (int) (object) value) == (int) (object) value;
			}
			catch
			{
				return false;
			}
		}
	}

	public static class GameObjectExtensions
	{
		public static T GetOrAddComponent<T>(this GameObject obj) where T : Component
		{
			T result = obj.GetComponent<T>();
			if (result == null)
			{
				result = obj.gameObject.AddComponent<T>();
			}
			return result;
		}
	}

	public static class EnumerableExtensions
	{
		/// <summary>
		/// Makes one weighted choice in a single pass. Random.Range with ints excludes its maximum,
		/// so each element replaces the current pick with probability weight/(running total). For
		/// example, with weights 1 and 3, the first element is taken surely, then the second
		/// replaces it with chance 3/4. An empty sequence returns default(T).
		/// </summary>
		public static T ChooseWeighted<T>(this IEnumerable<T> enumerable, Func<T, int> weightFunc)
		{
			int totalWeight = 0;
			T result = default(T);
			foreach (T element in enumerable)
			{
				int elementWeight = weightFunc(element);
				if (UnityEngine.Random.Range(0, totalWeight + elementWeight) >= totalWeight)
				{
					result = element;
				}
				totalWeight += elementWeight;
			}
			return result;
		}
	}

	public static class MonoBehaviourExtensions
	{
		public static T GetOrAddComponent<T>(this MonoBehaviour child) where T : Component
		{
			T result = child.GetComponent<T>();
			if (result == null)
			{
				result = child.gameObject.AddComponent<T>();
			}
			return result;
		}
	}

	public static class RectExtensions
	{
		/// <summary>
		/// Returns the smallest rect that covers both inputs.
		/// </summary>
		public static Rect Merge(this Rect r1, Rect r2)
		{
			return new Rect
			{
				xMin = Mathf.Min(r1.xMin, r2.xMin),
				xMax = Mathf.Max(r1.xMax, r2.xMax),
				yMin = Mathf.Min(r1.yMin, r2.yMin),
				yMax = Mathf.Max(r1.yMax, r2.yMax)
			};
		}

		/// <summary>
		/// Top and left move the min edges outward, and right and bottom move the max edges, so
		/// positive values grow the rect.
		/// </summary>
		public static Rect Expand(this Rect r1, float top, float right, float bottom, float left)
		{
			return new Rect
			{
				xMin = r1.xMin - left,
				xMax = r1.xMax + right,
				yMin = r1.yMin - top,
				yMax = r1.yMax + bottom,
			};
		}
	}

	public static class StringExtensions
	{
		public static string FirstLetterToUpper(this string s)
		{
			// A single-character or empty string goes through ToUpper as a whole.
			return s.Length > 1 ? char.ToUpper(s[0]) + s.Substring(1) : s.ToUpper();
		}
	}

	public static class TransformExtensions
	{
		/// <summary>
		/// Point applies position, rotation and scale. Direction applies rotation only. Any other
		/// value falls through to vector handling, which applies rotation and scale but not
		/// position.
		/// </summary>
		public static Vector3 WorldToLocal(this Transform t, Vector3 v, TransformType type = TransformType.Point) 
		{
			if (type == TransformType.Point) {
				return t.InverseTransformPoint(v);
			} else if (type == TransformType.Direction) {
				return t.InverseTransformDirection(v);
			} else {
				return t.InverseTransformVector(v);
			}
		}

		public static Vector3 LocalToWorld(this Transform t, Vector3 v, TransformType type = TransformType.Point) 
		{
			if (type == TransformType.Point) {
				return t.TransformPoint(v);
			} else if (type == TransformType.Direction) {
				return t.TransformDirection(v);
			} else {
				return t.TransformVector(v);
			}
		}
	}

	public static class Vector3Extensions
	{
		/// <summary>
		/// Vector3 is a value type, so the caller's vector is unchanged.
		/// </summary>
		public static Vector3 Horizontal(this Vector3 v)
		{
			v.y = 0;
			return v;
		}

		public static Vector3 Vertical(this Vector3 v)
		{
			v.x = 0;
			v.z = 0;
			return v;
		}
	}
}
