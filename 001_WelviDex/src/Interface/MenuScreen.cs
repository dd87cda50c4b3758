/*
 * Drives a UI screen through its CanvasGroup: Show and Hide set interactable and blocksRaycasts
 * and, when the hidden and shown alphas differ, fade the alpha and can slide the RectTransform
 * relative to the anchored position captured in Awake. The fades and slides run on a Timing
 * component that Awake adds, so Awake must run before either call. NavigateTo and NavigateFrom map
 * the configured NavigateAction to Activate, Inactivate, Show or Hide. NavigateTo then reselects
 * an object one frame later: either the configured default, or the object that was selected when
 * navigation left the screen if RetainSelectionInformation is set. OnShow and OnHide subscribers
 * run before child IGUIElements are notified.
 */
using System;
using System.Collections.Generic;
using WelviDex.SettingStorage;
using MovementEffects;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Interface
{
    [RequireComponent(typeof (CanvasGroup))]
    public class MenuScreen : Navigatable
    {
        #region Fields and Properties

        /// <summary>
        /// Filled on first read of CanvasGroup, so the property also works before Awake has run;
        /// RequireComponent ensures a CanvasGroup is present to find.
        /// </summary>
        private CanvasGroup canvasGroup;

        public event Action OnShow;

        public event Action OnHide;

        public CanvasGroup CanvasGroup
        {
            get
            {
                if (canvasGroup == null)
                {
                    canvasGroup = GetComponent<CanvasGroup>();
                }

                return canvasGroup;
            }
        }

        [SerializeField]
        private bool hideOnAwake;

        [Space(10.0f)]
        [SerializeField]
        private GameObject selectOnNavigatedTo;
        private RectTransform rectTransform;
        /// <summary>
        /// Resting anchored position read in Awake; the show slide ends here and the hide slide
        /// starts here.
        /// </summary>
        private Vector2 origin;
        private IGameSettingStorage settingStorage;

        /// <summary>
        /// Set to the EventSystem selection at the end of Show, or to the default object in
        /// PauseShow.
        /// </summary>
        protected GameObject selectedObjectWhenShown;
        /// <summary>
        /// Recorded at the end of Hide, after the fade has only been started, and exposed through
        /// SelectedObjectWhenHidden.
        /// </summary>
        protected GameObject selectedObjectWhenHidden;
        protected GameObject selectedObjectWhenInactivated;
        /// <summary>
        /// Read by GetSelectionForNavigatedTo; set by NavigateFrom when selection is retained, and
        /// reset to the default by ResetState.
        /// </summary>
        protected GameObject selectedWhenNavigatedFrom;

        public GameObject SelectedObjectWhenHidden
        {
            get { return selectedObjectWhenHidden; }
        }

        private RectTransform RectTransform
        {
            get
            {
                if (rectTransform == null)
                {
                    rectTransform = GetComponent<RectTransform>();
                }

                return rectTransform;
            }
        }

        [HeaderAttribute("On Hide")]
        [Space(5.0f)]
        [SerializeField]
        private bool onHideInteractable;

        [SerializeField]
        private bool onHideBlockRaycasts;

        [SerializeField]
        private float onHideAlpha;


        /// <summary>
        /// Exact float comparisons: during a fade, alpha matches neither value, so IsHidden and
        /// IsShowing are both false and neither Show nor Hide returns early. When onHideAlpha
        /// equals onShowAlpha, both properties are true together, so Show and Hide each return at
        /// their first check.
        /// </summary>
        public bool IsHidden
        {
            get { return CanvasGroup.alpha == onHideAlpha; }
        }

        public bool IsShowing
        {
            get { return CanvasGroup.alpha == onShowAlpha; }
        }

        /// <summary>
        /// Added in Awake; fades and slides run on this instance, while DeferredSelect uses the
        /// MonoBehaviour's own StartCoroutine.
        /// </summary>
        private Timing timing;

        #endregion

        #region Inspector Fields

        /// <summary>
        /// Cleared by every Hide that gets past its early return.
        /// </summary>
        public override bool IsDirty { get; set; }

        public override string Name
        {
            get { return gameObject.name; }
        }

        [SerializeField]
        private NavigateAction onNavigatedToAction = NavigateAction.Show;

        [SerializeField]
        private NavigateAction onNavigatedFromAction = NavigateAction.Hide;

        /// <summary>
        /// Navigation away is possible only once alpha has reached onShowAlpha exactly.
        /// </summary>
        public override bool CanNavigateFrom
        {
            get { return IsShowing; }
        }

        public override bool CanNavigateTo
        {
            get { return true; }
        }

        public override bool CanInteractWith
        {
            get { return CanvasGroup.interactable; }
        }

        [HeaderAttribute("On Show")]
        [Space(5.0f)]
        [SerializeField]
        private bool onShowInteractable = true;

        [SerializeField]
        private bool onShowBlockRaycasts = true;

        [SerializeField]
        private float onShowAlpha = 1.0f;

        [SerializeField]
        private float onShowAlphaFadeTime = 0.25f;

        [SerializeField]
        private Vector2 onShowMoveDirection = Vector2.zero;

        [SerializeField]
        private float onHideAlphaFadeTime = 0.25f;

        [SerializeField]
        private Vector2 onHideMoveDirection = Vector2.zero;

        public GameObject SelectOnNavigatedTo
        {
            get { return selectOnNavigatedTo; }
            protected set { selectOnNavigatedTo = value; }
        }

        protected NavigateAction OnNavigatedToAction
        {
            get { return onNavigatedToAction; }
        }

        protected NavigateAction OnNavigatedFromAction
        {
            get { return onNavigatedFromAction; }
        }

        protected IGameSettingStorage SettingStorage
        {
            get { return settingStorage; }
        }

        #endregion

        #region Lifecycle Methods

        /// <summary>
        /// Reads the RectTransform's position after any hide-on-awake state has been applied, so
        /// origin is the layout position before any slide.
        /// </summary>
        protected virtual void Awake()
        {
            if (hideOnAwake)
            {
                CanvasGroup.blocksRaycasts = onHideBlockRaycasts;
                CanvasGroup.interactable = onHideInteractable;
                CanvasGroup.alpha = onHideAlpha;
            }

            origin = RectTransform.anchoredPosition;
            timing = gameObject.AddComponent<Timing>();
        }

        protected virtual void Start()
        {
            // Resolved in Start, so SettingStorage is null for any code that runs before Start.
            settingStorage = ServiceLocator.Resolve<IGameSettingStorage>();
        }

        #endregion

        public virtual void Activate()
        {

        }

        public virtual void Inactivate()
        {
            // Keeps the current selection. Activate, by contrast, does nothing in this class.
            selectedObjectWhenInactivated = EventSystem.current.currentSelectedGameObject;
        }

        public virtual void Show()
        {
            if (IsShowing)
            {
                return;
            }

            RaiseOnShow();

            // Gathers every IGUIElement in the child hierarchy so each one is told about the show
            // before the fade begins.
            IGUIElement[] elements = GetComponentsInChildren<IGUIElement>();

            foreach (IGUIElement element in elements)
            {
                element.OnShow();
            }

            CanvasGroup.interactable = onShowInteractable;
            CanvasGroup.blocksRaycasts = onShowBlockRaycasts;

            // The fade runs alpha from 0 to 1 over onShowAlphaFadeTime. The slide has a fixed
            // duration of 0.25 seconds and runs only together with a fade.
            if (onHideAlpha != onShowAlpha)
            {
                timing.RunCoroutineOnInstance(FadeAlpha(CanvasGroup, 0.0f, 1.0f, onShowAlphaFadeTime));

                if (onShowMoveDirection != Vector2.zero)
                {
                    // Example: with origin (0,0) and onShowMoveDirection (0,100), the screen
                    // starts at (0,-100) and eases up to (0,0).
                    Vector2 start = origin - onShowMoveDirection;
                    Vector2 end = origin;

                    timing.RunCoroutineOnInstance(Move(RectTransform, start, end, 0.25f));
                }
            }

            // Captured immediately, before any deferred selection made by NavigateTo has taken
            // effect.
            selectedObjectWhenShown = EventSystem.current.currentSelectedGameObject;
        }

        // Performs showing of this pause menu screen without forcing menu navigation
        // to it, selecting its default object instead.
        public virtual void PauseShow()
        {
            if (IsShowing)
            {
                return;
            }

            RaiseOnShow();

            IGUIElement[] elements = GetComponentsInChildren<IGUIElement>();

            foreach (IGUIElement element in elements)
            {
                element.OnShow();
            }

            CanvasGroup.interactable = onShowInteractable;
            CanvasGroup.blocksRaycasts = onShowBlockRaycasts;

            if (onHideAlpha != onShowAlpha)
            {
                timing.RunCoroutineOnInstance(FadeAlpha(CanvasGroup, 0.0f, 1.0f, onShowAlphaFadeTime));

                if (onShowMoveDirection != Vector2.zero)
                {
                    Vector2 start = origin - onShowMoveDirection;
                    Vector2 end = origin;

                    timing.RunCoroutineOnInstance(Move(RectTransform, start, end, 0.25f));
                }
            }

            // Uses the configured default rather than the current selection, then applies it one
            // frame later.
            selectedObjectWhenShown = selectOnNavigatedTo;

            StartCoroutine(DeferredSelect(selectedObjectWhenShown));
        }

        // Deferred selection by one frame.
        private System.Collections.IEnumerator DeferredSelect(GameObject gameObject)
        {
            // Clears the selection now and sets the target on the next frame, because yielding a
            // value waits one frame. The parameter hides the component's own gameObject property
            // in this method.
            EventSystem.current.SetSelectedGameObject(null);
            yield return 0f;
            EventSystem.current.SetSelectedGameObject(gameObject);
        }

        public override void ResetState()
        {
            // Discards any retained selection, so a later NavigateTo with
            // RetainSelectionInformation falls back to the default object.
            selectedWhenNavigatedFrom = SelectOnNavigatedTo;
            StartCoroutine(DeferredSelect(selectedWhenNavigatedFrom));
        }

        public virtual void Hide()
        {
            if (IsHidden)
            {
                return;
            }

            RaiseOnHide();

            IGUIElement[] elements = GetComponentsInChildren<IGUIElement>();

            foreach (IGUIElement element in elements)
            {
                element.OnHide();
            }

            IsDirty = false;

            CanvasGroup.interactable = onHideInteractable;
            CanvasGroup.blocksRaycasts = onHideBlockRaycasts;

            if (onHideAlpha != onShowAlpha)
            {
                timing.RunCoroutineOnInstance(FadeAlpha(CanvasGroup, 1.0f, 0.0f, onHideAlphaFadeTime));

                if (onHideMoveDirection != Vector2.zero)
                {
                    Vector2 start = origin;
                    // Example: with origin (0,0) and onHideMoveDirection (200,0), the screen eases
                    // from (0,0) to (200,0) while it fades to alpha 0.
                    Vector2 end = origin + onHideMoveDirection;

                    timing.RunCoroutineOnInstance(Move(RectTransform, start, end, 0.25f));
                }
            }

            selectedObjectWhenHidden = EventSystem.current.currentSelectedGameObject;
        }

        #region Navigatable Methods

        public override void NavigateTo(ScreenStack.Direction direction)
        {
            switch (OnNavigatedToAction)
            {
                case NavigateAction.Activate:
                    Activate();
                    break;
                case NavigateAction.Inactivate:
                    Inactivate();
                    break;
                case NavigateAction.Show:
                    Show();
                    break;
                case NavigateAction.Hide:
                    Hide();
                    break;
            }

            // Resolved after the configured action has run; a null result leaves the EventSystem
            // selection untouched.
            GameObject selectedObject = GetSelectionForNavigatedTo();

            if (selectedObject != null)
            {
                StartCoroutine(DeferredSelect(selectedObject));
            }
        }

        public override void NavigateFrom(ScreenStack.Direction direction)
        {
            // Captured before the configured action runs, so it is the selection the user had on
            // this screen.
            if (RetainSelectionInformation)
            {
                selectedWhenNavigatedFrom = EventSystem.current.currentSelectedGameObject;
            }

            switch (OnNavigatedFromAction)
            {
                case NavigateAction.Activate:
                    Activate();
                    break;
                case NavigateAction.Inactivate:
                    Inactivate();
                    break;
                case NavigateAction.Show:
                    Show();
                    break;
                case NavigateAction.Hide:
                    Hide();
                    break;
            }
        }

        /// <summary>
        /// Example: if retention is on and the user left while a Back button was selected, that
        /// button is returned; if that field is null, SelectOnNavigatedTo is returned.
        /// </summary>
        protected virtual GameObject GetSelectionForNavigatedTo()
        {
            if (!RetainSelectionInformation)
            {
                return SelectOnNavigatedTo;
            }

            return selectedWhenNavigatedFrom != null
                       ? selectedWhenNavigatedFrom
                       : SelectOnNavigatedTo;
        }

        #endregion

        #region Event Methods

        protected void RaiseOnShow()
        {
            if (OnShow != null)
            {
                OnShow();
            }
        }

        protected void RaiseOnHide()
        {
            if (OnHide != null)
            {
                OnHide();
            }
        }
        #endregion

        #region Tween Methods

        /// <summary>
        /// Uses unscaled time so the slide still advances when Time.timeScale is 0. SmoothStep
        /// clamps its input to 0..1, so the last frame, where percentage may be above 1, lands
        /// exactly on endPos.
        /// </summary>
        protected IEnumerator<float> Move(RectTransform rt, Vector2 startPos, Vector2 endPos, float transitionTime)
        {
            float enterTime = Time.unscaledTime;
            float timeSinceStart = Time.unscaledTime - enterTime;
            float percentage = timeSinceStart / transitionTime;

            while (percentage < 1.0f)
            {
                timeSinceStart = Time.unscaledTime - enterTime;
                percentage = timeSinceStart / transitionTime;

                rt.anchoredPosition = Vector2.Lerp(startPos, endPos, Mathf.SmoothStep(0.0f, 1.0f, percentage));

                yield return 0f;
            }
        }

        // Fades a CanvasGroup in or out between a start and end alpha for the given transition time.
        protected IEnumerator<float> FadeAlpha(CanvasGroup group, float startAlpha, float endAlpha, float transitionTime)
        {
            // Lerp clamps percentage, so the last frame sets alpha exactly to endAlpha. With a
            // transition time of 0, 0/0 gives NaN, the loop condition is false, and alpha is left
            // unchanged.
            float enterTime = Time.unscaledTime;
            float timeSinceStart = Time.unscaledTime - enterTime;
            float percentage = timeSinceStart / transitionTime;

            while (percentage < 1.0f)
            {
                timeSinceStart = Time.unscaledTime - enterTime;
                percentage = timeSinceStart / transitionTime;

                group.alpha = Mathf.Lerp(startAlpha, endAlpha, percentage);

                yield return 0f;
            }
        }

        #endregion
    }
}
