// Part of the engine stand-in (UnityEngine.UI): the base of everything the UI draws. It keeps its
// colour; cross-fades set their final tint on the canvas renderer at once (no animation).
using System;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	/// <summary>
	/// Base of the UI's drawn elements: colour, raycast target and the rebuild hooks.
	/// </summary>
	[RequireComponent(typeof(RectTransform))]
	[RequireComponent(typeof(CanvasRenderer))]
	[ExecuteInEditMode]
	public abstract class Graphic : UIBehaviour, ICanvasElement
	{
		[SerializeField] private Color m_Color = Color.white;

		[NonSerialized] private RectTransform m_RectTransform;
		[NonSerialized] private CanvasRenderer m_CanvasRenderer;

		protected Graphic()
		{
		}

		public virtual Color color
		{
			get { return m_Color; }
			set
			{
				// Compared component by component and exactly, as the engine's UI does (Color's == is approximate).
				if (m_Color.r == value.r && m_Color.g == value.g && m_Color.b == value.b && m_Color.a == value.a)
				{
					return;
				}

				m_Color = value;
				SetVerticesDirty();
			}
		}

		public RectTransform rectTransform
		{
			get
			{
				if (m_RectTransform == null)
				{
					m_RectTransform = GetComponent<RectTransform>();
				}

				return m_RectTransform;
			}
		}

		public CanvasRenderer canvasRenderer
		{
			get
			{
				if (m_CanvasRenderer == null)
				{
					m_CanvasRenderer = GetComponent<CanvasRenderer>();
				}

				return m_CanvasRenderer;
			}
		}

		public virtual void SetAllDirty()
		{
			SetLayoutDirty();
			SetVerticesDirty();
			SetMaterialDirty();
		}

		/// <summary>Asks for a layout pass over the graphic's layout root.</summary>
		public virtual void SetLayoutDirty()
		{
			if (IsActive())
			{
				LayoutRebuilder.MarkLayoutForRebuild(rectTransform);
			}
		}

		public virtual void SetVerticesDirty()
		{
		}

		public virtual void SetMaterialDirty()
		{
		}

		public virtual void Rebuild(CanvasUpdate update)
		{
		}

		public virtual void LayoutComplete()
		{
		}

		public virtual void GraphicUpdateComplete()
		{
		}

		public virtual void SetNativeSize()
		{
		}

		/// <summary>Tints the canvas renderer to the colour (its alpha too if asked), at once.</summary>
		public virtual void CrossFadeColor(Color targetColor, float duration, bool ignoreTimeScale, bool useAlpha)
		{
			CrossFadeColor(targetColor, duration, ignoreTimeScale, useAlpha, true);
		}

		public virtual void CrossFadeColor(Color targetColor, float duration, bool ignoreTimeScale, bool useAlpha, bool useRGB)
		{
			if (canvasRenderer == null || (!useRGB && !useAlpha))
			{
				return;
			}

			Color current = canvasRenderer.GetColor();
			Color result = new Color(
				useRGB ? targetColor.r : current.r,
				useRGB ? targetColor.g : current.g,
				useRGB ? targetColor.b : current.b,
				useAlpha ? targetColor.a : current.a);
			canvasRenderer.SetColor(result);
		}

		/// <summary>Sets the canvas renderer's alpha, at once.</summary>
		public virtual void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
		{
			CrossFadeColor(new Color(1f, 1f, 1f, alpha), duration, ignoreTimeScale, true, false);
		}

		protected override void OnEnable()
		{
			base.OnEnable();
			SetAllDirty();
		}

		protected override void OnDisable()
		{
			if (rectTransform != null)
			{
				LayoutRebuilder.MarkLayoutForRebuild(rectTransform);
			}

			base.OnDisable();
		}

		protected override void OnRectTransformDimensionsChange()
		{
		}

		protected override void OnDidApplyAnimationProperties()
		{
			SetAllDirty();
		}

		Transform ICanvasElement.transform
		{
			get { return transform; }
		}

		bool ICanvasElement.IsDestroyed()
		{
			return IsDestroyed();
		}
	}
}
