/*
 * Shows directional hint arrows, either up and down or left and right, in a canvas group that
 * fades in and out. The arrow set matches the active input device: a keyboard set or a controller
 * set. Start hides everything and subscribes to device changes. Each change shows one set's main
 * group and hides the other. Both sets are always given the same arrow orientation, so switching
 * device keeps the current hint.
 */
using UnityEngine;
using InControl;
using System;

public class DirectionalAssist : MonoBehaviour
{
    [SerializeField]
    private CanvasGroup canvasGroup;

    [SerializeField]
    private DirecitonalSet controllerSet;

    [SerializeField]
    private DirecitonalSet keyboardSet;

    private Coroutine fadeRoutine;

    void Start ()
    {
        canvasGroup.alpha = 0;
        controllerSet.Hide();
        keyboardSet.Hide();

        InputManager.OnActiveDeviceChanged += UpdateSetup;
        UpdateSetup(InputManager.ActiveDevice);
    }

    private void OnDestroy()
    {
        InputManager.OnActiveDeviceChanged -= UpdateSetup;
    }

    public void ShowVertical()
    {
        controllerSet.ShowVertical();
        keyboardSet.ShowVertical();

        // The fade always starts from 0, so a hint that is only partly faded in jumps back to
        // invisible before fading up.
        if (canvasGroup.alpha != 1)
        {
            Fade(0, 1, .5f);
        }
    }

    public void ShowHorizontal()
    {
        controllerSet.ShowHorizontal();
        keyboardSet.ShowHorizontal();

        if (canvasGroup.alpha != 1)
        {
            Fade(0, 1, .5f);
        }
    }

    /// <summary>
    /// The fade starts from full opacity; a time of zero or less hides the hint at once, and any
    /// running fade keeps going.
    /// </summary>
    public void Hide(float time = .5f)
    {
        if (time > 0)
        {
            Fade(1, 0, time);
        }
        else
        {
            canvasGroup.alpha = 0;
        }
    }

    /// <summary>
    /// Only one fade runs at a time; stopping the previous one keeps two fades from fighting over
    /// the alpha.
    /// </summary>
    public void Fade (float start, float end, float time)
    {
        if (fadeRoutine != null)
        {
            StopCoroutine(fadeRoutine);
        }

        fadeRoutine = StartCoroutine(canvasGroup.LerpFadeCanvasGroup(start, end, time));
    }

    private void UpdateSetup(InputDevice device)
    {
        if (device.IsKeyboard())
        {
            keyboardSet.Show();
            controllerSet.Hide();
        }
        else
        {
            keyboardSet.Hide();
            controllerSet.Show();
        }
    }

    /// <summary>
    /// Show and Hide touch only the main group, and the orientation methods touch only the arrows,
    /// so the two settings are independent.
    /// </summary>
    [Serializable]
    public class DirecitonalSet
    {
        [SerializeField]
        private CanvasGroup main;

        [Header("Vertical")]
        [SerializeField]
        private CanvasGroup up;

        [SerializeField]
        private CanvasGroup down;

        [Header("Horizontal")]
        [SerializeField]
        private CanvasGroup left;

        [SerializeField]
        private CanvasGroup right;

        public bool IsActive { get; set; }

        public CanvasGroup Main
        {
            get
            {
                return main;
            }
        }

        public CanvasGroup Up
        {
            get
            {
                return up;
            }
        }

        public CanvasGroup Down
        {
            get
            {
                return down;
            }
        }

        public CanvasGroup Left
        {
            get
            {
                return left;
            }
        }

        public CanvasGroup Right
        {
            get
            {
                return right;
            }
        }

        public void Show()
        {
            Main.alpha = 1;
        }

        public void Hide()
        {
            Main.alpha = 0;
        }

        public void ShowHorizontal()
        {
            Left.alpha = 1;
            Right.alpha = 1;

            Up.alpha = 0;
            Down.alpha = 0;
        }

        public void ShowVertical()
        {
            Left.alpha = 0;
            Right.alpha = 0;

            Up.alpha = 1;
            Down.alpha = 1;
        }
    }
}
