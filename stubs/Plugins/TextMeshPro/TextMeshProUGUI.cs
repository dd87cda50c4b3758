// Stand-in for TextMesh Pro: the UI text component. Plain: it keeps what is set and draws nothing.
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
	/// <summary>
	/// A TextMesh Pro text on a UI canvas: its text and look, kept as set.
	/// </summary>
	public class TextMeshProUGUI : MaskableGraphic
	{
		[SerializeField] private string m_text = string.Empty;

		/// <summary>The text shown.</summary>
		public virtual string text
		{
			get { return m_text; }
			set { m_text = value; }
		}
	}
}
