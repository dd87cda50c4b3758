// Part of the engine stand-in (UnityEngine): Graphics — drawing to render targets (nothing is drawn).
namespace UnityEngine
{
	/// <summary>
	/// Drawing by hand: copies between render targets through a material. Nothing is drawn; a blit leaves
	/// its destination as the active target, as in the engine.
	/// </summary>
	public static class Graphics
	{
		public static void Blit(Texture source, RenderTexture dest)
		{
			RenderTexture.active = dest;
		}

		public static void Blit(Texture source, RenderTexture dest, Material mat)
		{
			RenderTexture.active = dest;
		}
	}
}
