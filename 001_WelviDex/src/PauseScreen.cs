/*
 * Shows this menu screen just before the System pausable pauses and hides it after it resumes. A
 * cancel event on the screen resumes the current pause. The handlers are attached in Start and
 * detached in OnDisable.
 */
using Interface;
using UnityEngine.EventSystems;

public class PauseScreen : MenuScreen, ICancelHandler
{
    private IPausable pausable;

    protected override void Start()
    {
        base.Start();
        if (Singleton<PauseHandler>.Instance.GetPausable(PauseHandler.PauseType.System, out pausable))
        {
            // Hide and show menu on pausing and resuming, respectivelly. (Handles animations)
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

    private void OnPause()
    {
        Show();
    }

    private void OnResume()
    {
        Hide();
    }

    // Action bound from ScreenStack's OnCancel
    public void OnCancel(BaseEventData eventData)
    {
        Singleton<PauseHandler>.Instance.ResumeCurrent();
    }
}
