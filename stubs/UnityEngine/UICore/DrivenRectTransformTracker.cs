// Part of the engine stand-in (UnityEngine): records which RectTransform values a component drives
// (the editor locks them); the stand-in only keeps the record.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// The RectTransform values a component drives.
	/// </summary>
	public struct DrivenRectTransformTracker
	{
		private List<KeyValuePair<RectTransform, DrivenTransformProperties>> m_Tracked;

		public void Add(Object driver, RectTransform rectTransform, DrivenTransformProperties drivenProperties)
		{
			if (m_Tracked == null)
			{
				m_Tracked = new List<KeyValuePair<RectTransform, DrivenTransformProperties>>();
			}

			m_Tracked.Add(new KeyValuePair<RectTransform, DrivenTransformProperties>(rectTransform, drivenProperties));
		}

		public void Clear()
		{
			if (m_Tracked != null)
			{
				m_Tracked.Clear();
			}
		}
	}
}
