/*
 * Shows one- or two-button modal dialogs and keeps requests in a list whose last entry is the one
 * displayed. AddModalBox remembers the selection before the first dialog, detaches every InControl
 * player action set except EventSystemActionSet, and DoShow fills in the header, buttons,
 * navigation and listeners before fading the CanvasGroup in. Process runs the chosen callback and
 * removes the answered entry. It then either redisplays the new last entry or hides the box,
 * reattaches input and restores the earlier selection. Awake publishes the instance through the
 * static Current, and Update keeps focus on one of its buttons while a dialog is open.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using InControl;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ModalBoxInfo
{
    public string headerText;
    public string successfulText;
    public string unsuccessfulText;
    /// <summary>
    /// Set to 2 or 1 by the constructors; the one-button form leaves the unsuccessful text and
    /// action null.
    /// </summary>
    public int buttonCount;
    public Action successful;
    public Action unsuccessful;

    public ModalBoxInfo(string headerText, string successfulText, string unsuccessfulText, Action successful,
        Action unsuccessful)
    {
        buttonCount = 2;
        this.headerText = headerText;
        this.successfulText = successfulText;
        this.unsuccessfulText = unsuccessfulText;
        this.successful = successful;
        this.unsuccessful = unsuccessful;
    }

    public ModalBoxInfo(string headerText, string successfulText, Action successful)
    {
        buttonCount = 1;
        this.headerText = headerText;
        this.successfulText = successfulText;
        this.successful = successful;
    }
}

public class ModalBox : MonoBehaviour
{
    #region Fields and Properties

    private GameObject previousSelection;

    public static ModalBox Current { get; private set; }

    [SerializeField]
    private CanvasGroup group;

    [SerializeField]
    private TextMeshProUGUI header;

    [SerializeField]
    private Button successfulButton;

    [SerializeField]
    private TextMeshProUGUI successfulButtonText;

    [SerializeField]
    private Button unsuccessfulButton;

    [SerializeField]
    private TextMeshProUGUI unsuccessfulButtonText;

    private Coroutine showCoroutine;

    /// <summary>
    /// Used only as the list's initial capacity; Add grows the list past three entries.
    /// </summary>
    private const int MAX_CACHE_SIZE = 3;

    private List<ModalBoxInfo> modalBoxes = new List<ModalBoxInfo>(MAX_CACHE_SIZE);

    private Action successfulAction;
    private Action unsuccessfulAction;

    #endregion

    #region Utility Methods

    /// <summary>
    /// True as soon as a fade-in has raised alpha above 0, before the fade finishes.
    /// </summary>
    public bool IsShowing
    {
        get { return group.alpha > 0.0f; }
    }

    public bool IsHidden
    {
        get { return !IsShowing; }
    }

    public bool IsEmpty
    {
        get { return modalBoxes.Count <= 0; }
    }

    public bool WillBeEmpty
    {
        // True when answering the current dialog would leave no dialog open.
        get { return modalBoxes.Count <= 1; }
    }

    #endregion

    #region Lifecycle Methods

    private void Awake()
    {
        Current = this;
    }

    private void Start()
    {
        Hide();
        // Makes the dialog ignore the alpha, interactable and raycast settings of parent
        // CanvasGroups, so a disabled menu behind it does not disable it.
        group.ignoreParentGroups = true;
    }

    void Update()
    {
        if (IsEmpty || !IsShowing)
        {
            return;
        }

        // While a dialog is open, focus that has moved anywhere other than its two buttons is
        // pulled back to the successful button.
        if (EventSystem.current.currentSelectedGameObject == successfulButton.gameObject ||
            EventSystem.current.currentSelectedGameObject == unsuccessfulButton.gameObject)
        {
            return;
        }

        StartCoroutine(DeferredSelect(successfulButton.gameObject));
    }

    #endregion

    public void Hide()
    {
        if (showCoroutine != null)
        {
            StopCoroutine(showCoroutine);
        }

        group.alpha = 0.0f;
        group.interactable = false;
        group.blocksRaycasts = false;
    }

    private void LockOtherInput()
    {
        foreach (var localPlayerActionSet in ActionSets.Sets)
        {
            if (localPlayerActionSet.Key == typeof (EventSystemActionSet))
            {
                continue;
            }

            // Clears each set's input state before detaching it, so input held at that moment is
            // not still reported when the set is later reattached.
            localPlayerActionSet.Value.ClearInputState();
            InputManager.DetachPlayerActionSet(localPlayerActionSet.Value);
        }
    }

    private void UnlockOtherInput()
    {
        foreach (var localPlayerActionSet in ActionSets.Sets)
        {
            if (localPlayerActionSet.Key == typeof (EventSystemActionSet))
            {
                continue;
            }
            // Reattaches the same sets that LockOtherInput detached; the EventSystem set is never
            // touched, so dialog buttons stay navigable.
            InputManager.AttachPlayerActionSet(localPlayerActionSet.Value);
        }
    }

    public void Show(string headerText, string okText, Action okAction)
    {
        AddModalBox(new ModalBoxInfo(headerText, okText, okAction));
    }

    private void AddModalBox(ModalBoxInfo modalBoxInfo)
    {
        if (IsEmpty)
        {
            // Only the first dialog of a stack stores the selection, so the selection restored at
            // the end is the one from before any dialog opened.
            CacheLastSelectedObject();
        }

        modalBoxes.Add(modalBoxInfo);

        LockOtherInput();

        DoShow(modalBoxInfo);
    }

    private void DoShow(ModalBoxInfo modalBoxInfo)
    {
        header.text = modalBoxInfo.headerText;

        // Removes the previous dialog's listeners; without this, one click would call Process once
        // for each dialog shown so far.
        ClearButtons();

        // Setup single button navigation and set appropriate actions/outputs.
        if (modalBoxInfo.buttonCount == 1)
        {
            // A lone button gets no navigation, so directional input cannot move selection off it.
            // The hidden button's label is set to empty.
            SetNoneNavigation(successfulButton);
            SetNoneNavigation(unsuccessfulButton);

            successfulButton.gameObject.SetActive(true);
            unsuccessfulButton.gameObject.SetActive(false);

            SetActions(modalBoxInfo.successful, null);
            SetTexts(modalBoxInfo.successfulText, string.Empty);
            successfulButton.onClick.AddListener(() => Process(true));
        }
        else // Two buttons.
        {
            // Right moves from the successful button to the unsuccessful one and left moves back;
            // each button's other directions are left unset.
            SetExplicitNavigationRight(successfulButton, unsuccessfulButton);
            SetExplicitNavigationLeft(unsuccessfulButton, successfulButton);

            successfulButton.gameObject.SetActive(true);
            unsuccessfulButton.gameObject.SetActive(true);

            SetActions(modalBoxInfo.successful, modalBoxInfo.unsuccessful);
            SetTexts(modalBoxInfo.successfulText, modalBoxInfo.unsuccessfulText);
            successfulButton.onClick.AddListener(() => Process(true));
            unsuccessfulButton.onClick.AddListener(() => Process(false));
        }

        ShowWindow();
    }

    private void CacheLastSelectedObject()
    {
        if (EventSystem.current != null)
        {
            previousSelection = EventSystem.current.currentSelectedGameObject;
        }
    }

    public void Show(string headerText, string succesfulText, string unsuccesfulText, Action successful,
        Action unsuccessful)
    {
        AddModalBox(new ModalBoxInfo(headerText, succesfulText, unsuccesfulText, successful, unsuccessful));
    }

    private void ShowWindow()
    {
        // EventSystem navigation is off for the frame the dialog opens and is switched back on by
        // DeferredSendNavigationEvents one frame later.
        EventSystem.current.sendNavigationEvents = false;
        StartCoroutine(DeferredSendNavigationEvents());

        // Moving the box to the end of its parent's children draws it above its siblings.
        transform.SetAsLastSibling();

        // Stored so Hide can stop the fade before forcing alpha to 0.
        showCoroutine = StartCoroutine(FadeAlpha(group, 0.0f, 1.0f, 0.15f));

        group.interactable = true;
        group.blocksRaycasts = true;

        StartCoroutine(DeferredSelect(successfulButton.gameObject));
    }


    // Deferred selection by three frames.
    private IEnumerator DeferredSelect(GameObject selectedObject)
    {
        // Clears the selection now and sets the target after three frames.
        EventSystem.current.SetSelectedGameObject(null);
        yield return 0f;
        yield return 0f;
        yield return 0f;
        EventSystem.current.SetSelectedGameObject(selectedObject);
    }

    private IEnumerator DeferredSendNavigationEvents()
    {
        yield return 0f;
        EventSystem.current.sendNavigationEvents = true;
    }

    private void SetNoneNavigation(Selectable selectable)
    {
        Navigation noLeftNavigation = new Navigation {mode = Navigation.Mode.None};
        selectable.navigation = noLeftNavigation;
    }

    private void SetExplicitNavigationRight(Selectable selectable, Selectable onRightSelectable)
    {
        Navigation explicitNavigation = new Navigation {mode = Navigation.Mode.Explicit, selectOnRight = onRightSelectable};
        selectable.navigation = explicitNavigation;
    }

    private void SetExplicitNavigationLeft(Selectable selectable, Selectable onLeftSelectable)
    {
        Navigation explicitNavigation = new Navigation {mode = Navigation.Mode.Explicit, selectOnLeft = onLeftSelectable};
        selectable.navigation = explicitNavigation;
    }

    /// <summary>
    /// Process the given key or button e.g. true = key/button 1, false = key/button 2;
    /// </summary>
    public void Process(bool value)
    {
        // The displayed dialog is the last entry. Calling Process with no dialog open indexes -1
        // and throws.
        ModalBoxInfo answered = modalBoxes[modalBoxes.Count - 1];

        if (value)
        {
            // The callback runs before this dialog is popped, so a dialog it opens is pushed on
            // top; the answered entry is therefore removed by reference.
            RaiseSuccessfullAction();
        }
        else
        {
            RaiseUnsuccessfullAction();
        }

        // Example: dialog A is shown and its OK callback opens B, giving [A, B]. Remove(A) leaves
        // [B], which DoShow then redisplays; its content was already shown by AddModalBox.
        modalBoxes.Remove(answered);

        if (modalBoxes.Count > 0)
        {
            DoShow(modalBoxes[modalBoxes.Count - 1]);
        }
        else
        {
            Hide();
            UnlockOtherInput();

            // The selection is restored three frames later, after Hide has already made the box
            // non-interactable.
            if (previousSelection != null)
            {
                StartCoroutine(DeferredSelect(previousSelection));
            }
        }
    }

    private void SetActions(Action good, Action bad)
    {
        // Held in fields rather than read from the list, so Process runs the callbacks of the
        // dialog that DoShow last displayed.
        successfulAction = good;
        unsuccessfulAction = bad;
    }

    private void SetTexts(string good, string bad)
    {
        successfulButtonText.text = good;
        unsuccessfulButtonText.text = bad;
    }

    private void ClearButtons()
    {
        successfulButton.onClick.RemoveAllListeners();
        unsuccessfulButton.onClick.RemoveAllListeners();
    }

    private void RaiseSuccessfullAction()
    {
        if (successfulAction != null)
        {
            successfulAction();
        }
    }

    private void RaiseUnsuccessfullAction()
    {
        if (unsuccessfulAction != null)
        {
            unsuccessfulAction();
        }
    }

    /// <summary>
    /// Advances on unscaled time once per end of frame. Lerp clamps the fraction, so the final step
    /// sets alpha exactly to endAlpha.
    /// </summary>
    public IEnumerator FadeAlpha(CanvasGroup group, float startAlpha, float endAlpha, float transitionTime)
    {
        float enterTime = Time.unscaledTime;
        float timeSinceStart = Time.unscaledTime - enterTime;
        float percentage = timeSinceStart / transitionTime;

        while (percentage < 1.0f)
        {
            timeSinceStart = Time.unscaledTime - enterTime;
            percentage = timeSinceStart / transitionTime;

            group.alpha = Mathf.Lerp(startAlpha, endAlpha, percentage);

            yield return new WaitForEndOfFrame();
        }
    }
}
