/*
 * In-game pause menu. When the in-game pausable pauses, it plays its open animation and selects
 * the first button. On resume it plays its close animation, and it handles the cancel button
 * itself.
 */
using Interface;
using UnityEngine;
using UnityEngine.EventSystems;
using InControl;

public class InGameMenu : MainMenu
{
    private Animator animator;

    private IPausable pausable;

    public GameObject firstButton;

    private PauseHandler.PauseType pType = PauseHandler.PauseType.Ingame;

    private void Start()
    {
        animator = GetComponent<Animator>();
        // Events are only hooked if the PauseHandler has a pausable of the in-game type.
        if (Singleton<PauseHandler>.Instance.GetPausable(pType, out pausable))
        {
            pausable.OnBeforePause += OnPause;
            pausable.OnAfterResume += OnResume;
        }
    }

    private void OnDisable()
    {
        if (pausable != null)
        {
            pausable.OnBeforePause -= OnPause;
            pausable.OnAfterResume -= OnResume;
        }
    }

    /// <summary>
    /// Replaces the base Update without calling it. Cancel first returns to a hidden back target
    /// and reselects its remembered object. Only when that target isn't hidden does it resume the
    /// game, and only if the game is paused.
    /// </summary>
    public override void Update()
    {
        var module = EventSystem.current.currentInputModule as InControlInputModule;
        if (module && module.CancelWasPressed && NavigateToOnBack != null)
        {
            if(NavigateToOnBack.IsHidden)
            {
                NavigateTo(NavigateToOnBack, true);
                EventSystem.current.SetSelectedGameObject(NavigateToOnBack.SelectedObjectWhenHidden);
            }
            else if(pausable.IsPaused)
            {
                Singleton<PauseHandler>.Instance.ResumeCurrent();
            }
        }
    }

    private void OnPause()
    {
        animator.Play("InGameMenuOnPause");
        NavigateTo(ShowOnStart);
        EventSystem.current.SetSelectedGameObject(firstButton);
    }

    private void OnResume()
    {
        animator.Play("InGameMenuOnResume");
    }
}
