// Part of the engine stand-in (UnityEngine): GL — immediate-mode drawing (nothing is drawn).
namespace UnityEngine
{
	/// <summary>
	/// Low-level immediate-mode drawing; every call is accepted and draws nothing.
	/// </summary>
	public sealed class GL
	{
		public const int QUADS = 7;

		public static void PushMatrix()
		{
		}

		public static void PopMatrix()
		{
		}

		public static void LoadOrtho()
		{
		}

		public static void Begin(int mode)
		{
		}

		public static void End()
		{
		}

		public static void MultiTexCoord2(int unit, float x, float y)
		{
		}

		public static void Vertex3(float x, float y, float z)
		{
		}
	}
}
