// Part of the engine stand-in (UnityEngine): what draws a UI graphic. It keeps the colour and alpha
// the graphic's cross-fades set, and draws nothing.
namespace UnityEngine
{
	/// <summary>
	/// Draws a UI graphic; keeps the tint that cross-fades apply on top of the graphic's colour.
	/// </summary>
	public sealed class CanvasRenderer : Component
	{
		[SerializeField] private Color m_Color = Color.white;

		public void SetColor(Color color)
		{
			m_Color = color;
		}

		public Color GetColor()
		{
			return m_Color;
		}
	}
}
