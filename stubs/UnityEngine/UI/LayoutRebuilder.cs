// Part of the engine stand-in (UnityEngine.UI): layout passes. A rectangle marked for rebuild has
// its layout root (the topmost layout group above it) rebuilt after LateUpdate: the layout input of
// its elements (children first), then its controllers (self-sizing ones first), horizontally and
// then vertically.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
	/// <summary>
	/// Runs the layout passes of the rectangles marked for rebuild.
	/// </summary>
	public class LayoutRebuilder
	{
		[NonSerialized] private static readonly List<RectTransform> s_Queue = new List<RectTransform>();
		[NonSerialized] private static bool s_Hooked;

		private LayoutRebuilder()
		{
		}

		/// <summary>Rebuilds the layout root of <paramref name="rect"/> after this frame's LateUpdate.</summary>
		public static void MarkLayoutForRebuild(RectTransform rect)
		{
			if (rect == null)
			{
				return;
			}

			RectTransform layoutRoot = rect;
			while (true)
			{
				RectTransform parent = layoutRoot.parent as RectTransform;
				if (parent == null || !HasLive<ILayoutGroup>(parent))
				{
					break;
				}

				layoutRoot = parent;
			}

			if (layoutRoot == rect && !HasLive<ILayoutController>(rect))
			{
				return;
			}

			if (!s_Hooked)
			{
				s_Hooked = true;
				PlayerLoop.PostLateUpdate += RebuildQueued;
			}

			if (!s_Queue.Contains(layoutRoot))
			{
				s_Queue.Add(layoutRoot);
			}
		}

		/// <summary>Rebuilds the layout under <paramref name="layoutRoot"/> now.</summary>
		public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot)
		{
			if (layoutRoot == null)
			{
				return;
			}

			Calculate(layoutRoot, e => e.CalculateLayoutInputHorizontal());
			Control(layoutRoot, c => c.SetLayoutHorizontal());
			Calculate(layoutRoot, e => e.CalculateLayoutInputVertical());
			Control(layoutRoot, c => c.SetLayoutVertical());
		}

		private static void RebuildQueued()
		{
			if (s_Queue.Count == 0)
			{
				return;
			}

			RectTransform[] roots = s_Queue.ToArray();
			s_Queue.Clear();
			foreach (RectTransform root in roots)
			{
				if (root == null || !root.gameObject.activeInHierarchy)
				{
					continue;
				}

				try
				{
					ForceRebuildLayoutImmediate(root);
				}
				catch (Exception e)
				{
					Debug.LogException(e);
				}
			}
		}

		private static void Calculate(RectTransform rect, Action<ILayoutElement> action)
		{
			if (rect == null)
			{
				return;
			}

			if (HasLive<ILayoutGroup>(rect))
			{
				for (int i = 0; i < rect.childCount; i++)
				{
					Calculate(rect.GetChild(i) as RectTransform, action);
				}
			}

			foreach (ILayoutElement element in Live<ILayoutElement>(rect))
			{
				action(element);
			}
		}

		private static void Control(RectTransform rect, Action<ILayoutController> action)
		{
			if (rect == null)
			{
				return;
			}

			List<ILayoutController> controllers = Live<ILayoutController>(rect);
			if (controllers.Count == 0)
			{
				return;
			}

			foreach (ILayoutController controller in controllers)
			{
				if (controller is ILayoutSelfController)
				{
					action(controller);
				}
			}

			foreach (ILayoutController controller in controllers)
			{
				if (!(controller is ILayoutSelfController))
				{
					action(controller);
				}
			}

			for (int i = 0; i < rect.childCount; i++)
			{
				Control(rect.GetChild(i) as RectTransform, action);
			}
		}

		/// <summary>The components of the object that implement <typeparamref name="T"/> and are live (enabled, if behaviours).</summary>
		internal static List<T> Live<T>(Component on)
		{
			List<T> found = new List<T>();
			if (on == null || !on.gameObject.activeInHierarchy)
			{
				return found;
			}

			foreach (Component c in on.GetComponents<Component>())
			{
				Behaviour behaviour = c as Behaviour;
				if (c is T && (behaviour == null || behaviour.isActiveAndEnabled))
				{
					found.Add((T)(object)c);
				}
			}

			return found;
		}

		private static bool HasLive<T>(Component on)
		{
			return Live<T>(on).Count > 0;
		}

		/// <summary>Forgets the rebuilds asked for (a fresh engine).</summary>
		internal static void ForgetAll()
		{
			s_Queue.Clear();
		}
	}
}
