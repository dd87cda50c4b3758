/*
 * A screen stack tied to a PauseHandler pausable of the configured type. Pausing pushes
 * firstNavigatable, and resuming empties the whole stack. When only the interactable root screen
 * is open and no modal is showing, Back resumes the game instead of popping. Deeper screens are
 * popped by GoBackOne, which checks CanNavigateFrom itself and plays no sound.
 */
using UnityEngine;
using Interface;
using System;
using InControl;

/// <summary>
/// This is the screen stack that Pauses the game when activated.
/// </summary>
public class PausableScreenStack : ScreenStack
{
    [SerializeField]
    private Navigatable firstNavigatable;

    [SerializeField]
    private PauseHandler.PauseType pauseType;

    private IPausable pausable;

    protected override void Start()
    {
        base.Start();

        // If no pausable of this type is found, no pause handlers are attached.
        if (Singleton<PauseHandler>.Instance.GetPausable(pauseType, out pausable))
        {
            // Hide and show menu on pausing and resuming, respectivelly.
            pausable.OnBeforePause += OnPause;
            pausable.OnAfterResume += OnResume;
            pausable.CanQuickResume = CanQuickResume;
        }
    }

    private void OnDestroy()
    {
        if (pausable != null)
        {
            pausable.OnBeforePause -= OnPause;
            pausable.OnAfterResume -= OnResume;
        }
        InputManager.OnActiveDeviceChanged -= ResolveCursorState;
    }

    private void OnResume()
    {
        Clear();     
    }

    private void OnPause()
    {
        // Show is throttled, so a pause arriving within FRAME_ACTION_DELAY frames of the last
        // stack action pushes nothing.
        Show(firstNavigatable);

        // Reset state on next show from resume.
        firstNavigatable.ResetState();

        // Handle hiding the cursor.
        InputManager.OnActiveDeviceChanged -= ResolveCursorState;
        // Removing the handler before adding it keeps one subscription across repeated pauses. The
        // direct call applies the current device immediately.
        InputManager.OnActiveDeviceChanged += ResolveCursorState;
        ResolveCursorState(InputManager.ActiveDevice);
    }

    private bool CanQuickResume()
    {
        bool atParentPauseScreen = false;
        // Exactly one screen must be open. With a submenu on top the count is 2, so Back pops
        // instead of resuming.
        if (Stack.Count == 1)
        {
            atParentPauseScreen = Stack.Peek().CanInteractWith;
        }

        return CanExecuteAction && atParentPauseScreen && Modal.IsHidden;
    }

    public override void Back()
    {
        if (!CanExecuteAction) return;

        if (Stack.Count == 0) return;

        if (CanQuickResume())
        {
            Singleton<PauseHandler>.Instance.ResumeCurrent();
            return;
        }

        Navigatable navigatable = Stack.Peek();
        if (!navigatable.CanNavigateTo) return;

        if (navigatable.IsDirty)
        {
            SettingStorage.Save();
        }

        GoBackOne();
    }

    /// <summary>
    /// Unlike the base version, this also pops the bottom screen, leaving the stack empty for the
    /// next pause.
    /// </summary>
    public override void Clear()
    {
        while (Stack.Count >= 1)
        {
            Navigatable navigatable = Stack.Pop();
            navigatable.NavigateFrom(ScreenStack.Direction.Down);
        }
    }

    protected override void GoBackOne()
    {
        // We can't go back if there isn't at least 2 on the stack.
        if (Stack.Count <= 1) return;

        Navigatable current = Stack.Peek();
        if (!current.CanNavigateFrom) return;

        Stack.Pop();
        current.NavigateFrom(ScreenStack.Direction.Down);
        RaiseOnHideNavigatable(current);

        if (Stack.Count >= 1)
        {
            Navigatable next = Stack.Peek();
            next.NavigateTo(ScreenStack.Direction.Down);
            RaiseOnShowNagivatable(next);
        }

        lastAction = Time.frameCount;
    }

    private void ResolveCursorState(InputDevice inputDevice)
    {
        // A controller hides the cursor, and a keyboard shows it only while paused. Any other
        // device leaves the cursor as it is.
        if (Singleton<PauseHandler>.Instance == null) return;

        // Hide while controller is the active device.
        if (inputDevice.IsController())
        {
            CursorUtility.HideCursor();
        }
        // Show while it is keyboard, BUT the game is paused.
        else if (inputDevice.IsKeyboard() && Singleton<PauseHandler>.Instance.IsPaused())
        {
            CursorUtility.ShowCursor();
        }
    }
}
