/*
 * Drives the dialogue box from Dialoguer's events and from the ProgressDialogue input. When a
 * dialogue starts the box is shown; each text phase localises, trims and formats its text, then
 * hands it to the text animator. The next press first skips the animation, and once the animation
 * has finished it advances Dialoguer. Ending a dialogue plays the end sound, destroys choice
 * buttons and hides the box. isDone and IsShowing, which both gate input, are set only by these
 * event handlers.
 */
using DarkTonic.MasterAudio;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class DialogueBox : MonoBehaviour
{
    #region Fields

    [SerializeField]
    private AnimatorTrigger dialogueUp;

    [SerializeField]
    private AnimatorTrigger dialogueDown;

    [SerializeField]
    private AnimatorTrigger btnShow;

    [SerializeField]
    private AnimatorTrigger btnHide;

    [SerializeField]
    private AnimatorTrigger btnProgress;

    [SerializeField]
    private string progressAudioGroupName;

    [SerializeField]
    private string endAudioGroupName;

    [SerializeField]
    private GameObject choiceButtonPrefab;

    [SerializeField]
    private GameObject choicesParent;

    [SerializeField]
    private FormattingRuleSet formattingRuleSet;

    /// <summary>
    /// Read-only in the inspector; true from Awake until a dialogue starts, and again after it
    /// ends.
    /// </summary>
    [SerializeField]
    [ReadOnly]
    private bool isDone;

    private ITextAnimator textAnimator;
    private IFormatter formatter;

    private List<GameObject> currentChoices;

    /// <summary>
    /// True from the start of a text phase until its animation finishes; while true, the progress
    /// input skips instead of advancing.
    /// </summary>
    private bool waitingForAnimation;

    #region Input

    private InterfaceActionSet actionSet;

    #endregion

    /// <summary>
    /// Text phases seen in the current dialogue; it is reset on start and on end so the progress
    /// sound plays for every phase except the first.
    /// </summary>
    private int echoCount;

    #endregion

    #region Properties

    public bool IsDone
    {
        get
        {
            return isDone;
        }
    }

    public bool IsShowing { get; private set; }

    #endregion

    #region MonoBehaviour

    private void Awake()
    {
        formatter = new DefaultFormatter(formattingRuleSet) { Enabled = true };
        textAnimator = GetComponentInChildren<ITextAnimator>();
        isDone = true;
    }

    void Start()
    {
        currentChoices = new List<GameObject>();
        actionSet = ActionSets.GetSet<InterfaceActionSet>();
    }

    /// <summary>
    /// Handlers are attached only if Dialoguer is ready at enable time; otherwise an error is
    /// logged and this box gets no dialogue events until it is enabled again.
    /// </summary>
    private void OnEnable()
    {
        if (!Dialoguer.ready)
        {
            Debug.LogError("Dialoguer has not been initialized.");
            return;
        }

        Dialoguer.events.onStarted += DialoguerOnStarted;
        Dialoguer.events.onEnded += DialoguerOnEnded;
        Dialoguer.events.onInstantlyEnded += DialoguerOnInstantlyEnded;
        Dialoguer.events.onMessageEvent += DialoguerOnMessageEvent;
        Dialoguer.events.onTextPhase += DialoguerOnTextPhase;
        Dialoguer.events.onWaitStart += DialoguerOnWaitStart;
        Dialoguer.events.onWaitComplete += DialoguerOnWaitComplete;
    }

    private void OnDisable()
    {
        if (!Dialoguer.ready)
        {
            return;
        }

        Dialoguer.events.onStarted -= DialoguerOnStarted;
        Dialoguer.events.onEnded -= DialoguerOnEnded;
        Dialoguer.events.onInstantlyEnded -= DialoguerOnInstantlyEnded;
        Dialoguer.events.onMessageEvent -= DialoguerOnMessageEvent;
        Dialoguer.events.onTextPhase -= DialoguerOnTextPhase;
        Dialoguer.events.onWaitStart -= DialoguerOnWaitStart;
        Dialoguer.events.onWaitComplete -= DialoguerOnWaitComplete;
    }

    public void Update()
    {
        // Input is ignored while the game is paused with a time scale of zero.
        if (Time.timeScale == 0)
        {
            return;
        }

        if (actionSet.ProgressDialogue.WasPressed)
        {
            // Presses are ignored while no dialogue runs or the box is hidden.
            if (isDone || !IsShowing)
            {
                return;
            }

            // skip
            if (waitingForAnimation)
            {
                textAnimator.SkipToEnd();
            }
            // proceed
            else
            {
                Progress();
            }
        }
    }

    #endregion

    private void DialoguerOnStarted()
    {
        currentChoices.Clear();

        isDone = false;
        Show();
        echoCount = 0;
    }

    private void DialoguerOnEnded()
    {
        MasterAudioExtensions.PlayCurrentZoneSound(endAudioGroupName);

        ClearChoices();

        isDone = true;
        Hide();
        echoCount = 0;
    }

    /// <summary>
    /// Handled the same way as a normal end.
    /// </summary>
    private void DialoguerOnInstantlyEnded()
    {
        MasterAudioExtensions.PlayCurrentZoneSound(endAudioGroupName);

        ClearChoices();

        isDone = true;
        Hide();
        echoCount = 0;
    }

    private void DialoguerOnTextPhase(IDialoguerTextData data)
    {
        if (echoCount > 0)
        {
            MasterAudioExtensions.PlayCurrentZoneSound(progressAudioGroupName);
        }

        echoCount++;
        ClearChoices();

        // Localised lines keep a translation key in RawText, which is looked up before trimming
        // and formatting.
        var text = data.IsLocalized ? LocalizationUtility.Translate(data.RawText) : data.RawText;

        text = text.Trim();
        text = formatter.Format(text);

        textAnimator.StartAnimation(text);
        // Subscribed per phase and removed when it fires, so each line finishes exactly once.
        textAnimator.OnAnimationFinished += OnTextAnimationFinished;

        waitingForAnimation = true;
    }

    private void DialoguerOnWaitStart()
    {
    }

    private void DialoguerOnWaitComplete()
    {
    }

    private void DialoguerOnMessageEvent(string message, string metadata)
    {
    }

    private void OnTextAnimationFinished()
    {
        textAnimator.OnAnimationFinished -= OnTextAnimationFinished;
        waitingForAnimation = false;

        // Shows the press prompt; the next press continues (see Update).
        btnShow.SetTrigger();
    }

    /// <summary>
    /// Creates one button per choice and gives the first one UI focus, so controller navigation
    /// starts on it. There must be at least one choice.
    /// </summary>
    IEnumerator EchoChoices(string[] choices)
    {
        for (int i = 0; i < choices.Length; i++)
        {
            var choice = CreateChoice(i, choicesParent.transform, choices[i]);
            currentChoices.Add(choice);
        }

        EventSystem.current.SetSelectedGameObject(currentChoices[0]);

        yield return null;
    }

    /// <summary>
    /// Destroys the buttons as well as forgetting them; it runs on each new text phase and at the
    /// end.
    /// </summary>
    private void ClearChoices()
    {
        for (var i = currentChoices.Count - 1; i >= 0; i--)
        {
            Destroy(currentChoices[i]);
        }

        currentChoices.Clear();
    }

    private void Show()
    {
        dialogueUp.SetTrigger();
        IsShowing = true;
        RaiseOnShow();
    }

    private void Hide()
    {
        // The prompt hide is triggered together with the box going down, so a prompt shown by the
        // last line does not stay on screen.
        btnHide.SetTrigger();
        dialogueDown.SetTrigger();
        IsShowing = false;
        RaiseOnHide();
    }

    private bool IsStartOfTag(char character)
    {
        return character == '<';
    }

    private bool IsClosingTag(char character)
    {
        return character == '/';
    }

    public void Progress()
    {
        btnProgress.SetTrigger();
        Continue();
    }

    /// <summary>
    /// A choice index of 0 or more picks that branch; the default of -1 continues a linear line.
    /// </summary>
    public void Continue(int choice = -1)
    {
        if (choice >= 0)
        {
            Dialoguer.ContinueDialogue(choice);
        }
        else
        {
            Dialoguer.ContinueDialogue();
        }
    }

    GameObject CreateChoice(int index, Transform parent, string text)
    {
        var choice = GameObject.Instantiate(choiceButtonPrefab, Vector3.zero, Quaternion.identity) as GameObject;
        choice.transform.SetParent(parent, false);
        choice.GetComponentInChildren<Text>().text = text;
        // The lambda captures this button's index, so each button continues with its own branch.
        choice.GetComponent<Button>().onClick.AddListener(() =>
        {
            Continue(index);
        });

        return choice;
    }

    #region Events

    public event System.Action OnShow;
    public event System.Action OnHide;

    protected virtual void RaiseOnHide()
    {
        if (OnHide != null)
        {
            OnHide();
        }
    }

    protected virtual void RaiseOnShow()
    {
        if (OnShow != null)
        {
            OnShow();
        }
    }
    #endregion
}
