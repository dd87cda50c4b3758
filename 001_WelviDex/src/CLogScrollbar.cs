/*
 * Moves the console scrollbar in response to CLog: after each log its value is set to 0, and after
 * a clear both its value and size are reset to 1. The handlers are attached to CLog's after-log
 * and after-clear events in Start and detached in OnDestroy.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Sets the scroll-bar at the bottom of the console output
/// </summary>
public class CLogScrollbar : MonoBehaviour
{
    Scrollbar scrollbar;

    int frameDelay = 2;

    void Start()
    {
        scrollbar = GetComponent<Scrollbar>();

        Singleton<CLog>.Instance.OnAfterLog += OnAfterLog;
        Singleton<CLog>.Instance.OnAfterClear += OnAfterClear;
    }

    void OnDestroy()
    {
        // The console may already be gone when the application quits.
        if (Singleton<CLog>.Instance != null)
        {
            Singleton<CLog>.Instance.OnAfterLog -= OnAfterLog;
            Singleton<CLog>.Instance.OnAfterClear -= OnAfterClear;
        }
    }

    void OnAfterClear()
    {
        scrollbar.value = 1;
        // Size 1 makes the handle fill the whole track, since a cleared output has nothing to
        // scroll.
        scrollbar.size = 1;
    }

    void OnAfterLog()
    {
        scrollbar.value = 0;
    }

    IEnumerator AfterLog()
    {
        for (int i = 0; i < frameDelay; i++)
        {
            yield return new WaitForEndOfFrame();
        }
    }

    IEnumerator AfterClear()
    {
        for (int i = 0; i < frameDelay; i++)
        {
            yield return new WaitForEndOfFrame();
        }
    }


}
