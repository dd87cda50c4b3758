// Part of the engine stand-in (UnityEngine.UI): reads a rectangle's layout sizes from the layout
// elements on its object (the highest priority wins; among equals, the largest value).
using System;

namespace UnityEngine.UI
{
	/// <summary>
	/// The minimum and preferred sizes of a rectangle, from its layout elements.
	/// </summary>
	public static class LayoutUtility
	{
		public static float GetMinSize(RectTransform rect, int axis)
		{
			return axis == 0 ? GetMinWidth(rect) : GetMinHeight(rect);
		}

		public static float GetPreferredSize(RectTransform rect, int axis)
		{
			return axis == 0 ? GetPreferredWidth(rect) : GetPreferredHeight(rect);
		}

		public static float GetMinWidth(RectTransform rect)
		{
			return GetLayoutProperty(rect, e => e.minWidth, 0f);
		}

		public static float GetPreferredWidth(RectTransform rect)
		{
			return Mathf.Max(GetLayoutProperty(rect, e => e.minWidth, 0f), GetLayoutProperty(rect, e => e.preferredWidth, 0f));
		}

		public static float GetMinHeight(RectTransform rect)
		{
			return GetLayoutProperty(rect, e => e.minHeight, 0f);
		}

		public static float GetPreferredHeight(RectTransform rect)
		{
			return Mathf.Max(GetLayoutProperty(rect, e => e.minHeight, 0f), GetLayoutProperty(rect, e => e.preferredHeight, 0f));
		}

		public static float GetLayoutProperty(RectTransform rect, Func<ILayoutElement, float> property, float defaultValue)
		{
			ILayoutElement source;
			return GetLayoutProperty(rect, property, defaultValue, out source);
		}

		/// <summary>
		/// The property of the highest-priority layout element that answers it (a negative answer
		/// means none); among elements of that priority, the largest answer.
		/// </summary>
		public static float GetLayoutProperty(RectTransform rect, Func<ILayoutElement, float> property, float defaultValue, out ILayoutElement source)
		{
			source = null;
			if (rect == null)
			{
				return 0f;
			}

			float result = defaultValue;
			int bestPriority = int.MinValue;
			foreach (ILayoutElement element in LayoutRebuilder.Live<ILayoutElement>(rect))
			{
				int priority = element.layoutPriority;
				if (priority < bestPriority)
				{
					continue;
				}

				float value = property(element);
				if (value < 0f)
				{
					continue;
				}

				if (priority > bestPriority)
				{
					result = value;
					bestPriority = priority;
					source = element;
				}
				else if (value > result)
				{
					result = value;
					source = element;
				}
			}

			return result;
		}
	}
}
