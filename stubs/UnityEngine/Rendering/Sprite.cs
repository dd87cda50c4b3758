// Part of the engine stand-in (UnityEngine): Sprite — a rectangle of a texture (the rectangle kept).
using System;

namespace UnityEngine
{
	/// <summary>
	/// A 2D graphic: a rectangle of a texture.
	/// </summary>
	public sealed class Sprite : Object
	{
		private Rect m_Rect;

		private Sprite()
		{
		}

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			return Create(texture, rect, pivot, 100f);
		}

		/// <summary>
		/// A sprite of the rectangle of the texture, pivot normalised (0..1 over the rect). The rect must lie
		/// inside the texture.
		/// </summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
		{
			if (texture == null)
			{
				throw new ArgumentNullException("texture");
			}

			if (rect.xMin < 0f || rect.yMin < 0f || rect.xMax > texture.width || rect.yMax > texture.height)
			{
				throw new ArgumentException(string.Format("Could not create sprite ({0}, {1}, {2}, {3}) from a {4}x{5} texture.", rect.x, rect.y, rect.width, rect.height, texture.width, texture.height));
			}

			Sprite sprite = new Sprite();
			sprite.m_Rect = rect;
			return sprite;
		}

		/// <summary>The rectangle of the texture, in pixels.</summary>
		public Rect rect
		{
			get { return m_Rect; }
		}
	}
}
