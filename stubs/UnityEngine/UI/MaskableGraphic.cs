// Part of the engine stand-in (UnityEngine.UI): a graphic that masks can clip; the stand-in keeps
// the setting and clips nothing.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
	/// <summary>
	/// A graphic that masks may clip.
	/// </summary>
	public abstract class MaskableGraphic : Graphic
	{
		/// <summary>Raised when the graphic is culled or shown again.</summary>
		[Serializable]
		public class CullStateChangedEvent : UnityEvent<bool>
		{
		}

		[SerializeField] private bool m_Maskable = true;
		[SerializeField] private CullStateChangedEvent m_OnCullStateChanged = new CullStateChangedEvent();

		protected MaskableGraphic()
		{
		}

		public bool maskable
		{
			get { return m_Maskable; }
			set { m_Maskable = value; }
		}

		public CullStateChangedEvent onCullStateChanged
		{
			get { return m_OnCullStateChanged; }
			set { m_OnCullStateChanged = value; }
		}

		public virtual void RecalculateMasking()
		{
		}

		public virtual void RecalculateClipping()
		{
		}
	}
}
