/*
 * Layout controller that resizes its RectTransform to its content's minimum or preferred size on
 * each axis. In play mode it eases to the new size over 0.15 seconds instead of jumping. For each
 * axis, it compares the current size with the target and starts a size coroutine when the target
 * changes. It raises OnFinishedAnimating when the sizes match or the coroutine ends. In edit mode
 * the size is set at once.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [AddComponentMenu("Layout/Animated Content Size Fitter", 141)]
    [ExecuteInEditMode]
    [RequireComponent(typeof(RectTransform))]
    public class AnimatedContentSizeFitter : UIBehaviour, ILayoutSelfController, ILayoutController
    {
        [SerializeField]
        protected FitMode horizontalFit = FitMode.Unconstrained;

        [SerializeField]
        protected FitMode verticalFit = FitMode.Unconstrained;

        [NonSerialized]
        private RectTransform rectTransform;

        /// <summary>
        /// Marks the driven size fields so they can't be edited by hand while fitting is active.
        /// </summary>
        private DrivenRectTransformTracker tracker;
		
		/// <summary>
		/// Last target size an animation was started for; it keeps repeated layout passes during an
		/// animation from restarting it.
		/// </summary>
		private float currentTargetSize;
		
		/// <summary>
		/// The running resize coroutine, stopped before a new one starts so only one drives the
		/// size.
		/// </summary>
		private Coroutine sizeRoutine;

        protected AnimatedContentSizeFitter()
        { }

        #region properties & events

        private RectTransform RectTransform
        {
            get
            {
                if (rectTransform == null)
                    rectTransform = GetComponent<RectTransform>();
                return rectTransform;
            }
        }

        public AnimatedContentSizeFitter.FitMode HorizontalFit
        {
            get
            {
                return horizontalFit;
            }
            set
            {
                horizontalFit = value;
                SetDirty();
            }
        }

        public AnimatedContentSizeFitter.FitMode VerticalFit
        {
            get
            {
                return verticalFit;
            }
            set
            {
                verticalFit = value;
                SetDirty();
            }
        }
		
		public bool IsAnimating { get; private set; }

        protected override void OnEnable()
        {
            base.OnEnable();
            SetDirty();
        }

        protected override void OnDisable()
        {
            tracker.Clear();
            LayoutRebuilder.MarkLayoutForRebuild(rectTransform);
            base.OnDisable();
        }
		
		public event Action OnFinishedAnimating;

        /// <summary>
        /// Left empty, so size changes, including each animation step, don't request another layout
        /// pass from here.
        /// </summary>
        protected override void OnRectTransformDimensionsChange()
        {
        }

        protected virtual void RaiseOnFinishedAnimating()
        {
            var handler = OnFinishedAnimating;
            if (handler != null) handler();
        }

        #endregion

        #region calculate layout

        private void HandleSelfFittingAlongAxis(int axis)
        {
            FitMode fitting = (axis == 0 ? horizontalFit : verticalFit);
            // Unconstrained axes are neither driven nor animated.
            if (fitting == FitMode.Unconstrained)
            {
                return;
            }

            tracker.Add(this, rectTransform, (axis == 0 ? DrivenTransformProperties.SizeDeltaX : DrivenTransformProperties.SizeDeltaY));

            // Set size to min or preferred size
            float currentSize = GetCurrentSize((RectTransform.Axis)axis);
			float newSize = fitting == FitMode.MinSize ? LayoutUtility.GetMinSize(RectTransform, axis) : LayoutUtility.GetPreferredSize(RectTransform, axis);
            // Example: preferred height 200 and current 120 start a fade from 120 toward 200.
            // Later passes during the fade see the same target and leave it running. Once the
            // current size equals the target, every pass raises OnFinishedAnimating.
            if (currentSize != newSize)
            {
				if(newSize != currentTargetSize)
				{
					currentTargetSize = newSize;
					SwitchSize((RectTransform.Axis)axis, newSize);
				}
            }
            else
            {
                RaiseOnFinishedAnimating();
            }
        }
		
		private void SwitchSize(RectTransform.Axis axis, float targetSize)
		{
			if (Application.isPlaying)
			{
                if (sizeRoutine != null)
                {
                    StopCoroutine(sizeRoutine);
                }
                sizeRoutine = StartCoroutine(FadeSize(axis, RectTransform, targetSize, 0.15f));
			}
			else
			{
				// In edit mode no coroutine runs, so the size is applied immediately.
				RectTransform.SetSizeWithCurrentAnchors(axis, targetSize);
			}
		}
		
		private IEnumerator FadeSize(RectTransform.Axis axis, RectTransform rectTransform, float targetSize, float transitionTime)
		{
            IsAnimating = true;
			float current = GetCurrentSize(axis);
            float enterTime = Time.time;
			float timeSinceStart = Time.time - enterTime;
			float percentage = timeSinceStart / transitionTime;
			
			// Progress is time-based, not frame-based. Example with 0.15 s: at 0.075 s the
			// percentage is 0.5 and the size is halfway. The last step can exceed 1, which
			// SmoothStep clamps, so the size lands on the target.
			while(percentage < 1.0f)
			{
                timeSinceStart = Time.time - enterTime;
				percentage = timeSinceStart / transitionTime;
				rectTransform.SetSizeWithCurrentAnchors(axis, Mathf.SmoothStep(current, targetSize, percentage));
				yield return new WaitForEndOfFrame();
			}
            IsAnimating = false;
            RaiseOnFinishedAnimating();
		}
		
		private float GetCurrentSize(RectTransform.Axis axis)
		{
			// Reads sizeDelta, which equals the actual size only when the anchors coincide on that
			// axis.
			return (axis == RectTransform.Axis.Horizontal) ? rectTransform.sizeDelta.x : rectTransform.sizeDelta.y;
		}

        public virtual void SetLayoutHorizontal()
        {
            // The tracker is cleared once per pass here, before the horizontal axis, so the
            // vertical pass adds to it instead of wiping the horizontal entry.
            tracker.Clear();
            HandleSelfFittingAlongAxis(0);
        }

        public virtual void SetLayoutVertical()
        {
            HandleSelfFittingAlongAxis(1);
        }

        #endregion

        protected void SetDirty()
        {
            if (!IsActive())
                return;

            LayoutRebuilder.MarkLayoutForRebuild(RectTransform);
        }

        public enum FitMode
        {
            Unconstrained, MinSize, PreferredSize
        }
    }
}
