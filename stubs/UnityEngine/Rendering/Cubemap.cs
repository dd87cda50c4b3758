// Part of the engine stand-in (UnityEngine): Cubemap — a six-faced texture.
namespace UnityEngine
{
	/// <summary>
	/// A cube map texture: six square faces of the same size.
	/// </summary>
	public sealed class Cubemap : Texture
	{
		private Cubemap()
		{
		}
	}
}
