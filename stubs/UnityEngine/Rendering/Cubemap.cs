// Part of the engine stand-in (UnityEngine): Cubemap — a six-faced texture (size and format kept).
namespace UnityEngine
{
	/// <summary>
	/// A cube map texture: six square faces of the same size.
	/// </summary>
	public sealed class Cubemap : Texture
	{
		private TextureFormat m_Format;

		private Cubemap()
		{
		}

		public Cubemap(int size, TextureFormat format, bool mipmap)
		{
			SetSize(size, size);
			m_Format = format;
		}

		public TextureFormat format
		{
			get { return m_Format; }
		}
	}
}
