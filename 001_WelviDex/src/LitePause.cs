/*
 * Shows a menu screen when the lite pause starts and hides it on resume. Handlers are attached
 * only if PauseHandler hands out the pausable, and they are detached again in OnDestroy.
 */
using UnityEngine;
using Interface;

public class LitePause : MonoBehaviour {

    [SerializeField]
    private MenuScreen screen;

    private IPausable pausable;

	// Use this for initialization
	protected void Start()
    {
		if(Singleton<PauseHandler>.Instance.GetPausable(PauseHandler.PauseType.Lite, out pausable))
        {
            pausable.OnBeforePause += OnPause;
            pausable.OnAfterResume += OnResume;
        }

	}

    private void OnDestroy()
    {
        // pausable stays null when GetPausable failed at Start, so there is nothing to detach.
        if(pausable != null)
        {
            pausable.OnBeforePause -= OnPause;
            pausable.OnAfterResume -= OnResume;
        }
    }

    private void OnPause()
    {
        screen.Show();
    }

    private void OnResume()
    {
        screen.Hide();
    }

}
