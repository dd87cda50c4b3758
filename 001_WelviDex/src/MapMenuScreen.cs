/*
 * Ties the map screen to the in-game pause: the screen is shown just before the game pauses and
 * hidden after it resumes.
 */
using InControl;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class MapMenuScreen : Interface.MenuScreen {
    IPausable pausable;

    protected override void Start() {
        base.Start();

        // On first enable OnEnable runs before Start while pausable is still null, so subscribing
        // here does not double up.
        if (Singleton<PauseHandler>.Instance.GetPausable(PauseHandler.PauseType.Ingame, out pausable))
        {
            pausable.OnBeforePause += OnPause;
            pausable.OnAfterResume += OnResume;
        }
    }

    void OnEnable() {
        // Re-subscribes after the object is re-enabled, matching the removal in OnDisable.
        if (pausable != null) {
            pausable.OnBeforePause += OnPause;
            pausable.OnAfterResume += OnResume;
        }
    }

    void OnDisable() {
        if (pausable != null) {
            pausable.OnBeforePause -= OnPause;
            pausable.OnAfterResume -= OnResume;
        }
    }

    void OnPause() {
        Show();
    }

    void OnResume() {
        Hide();
    }
}
