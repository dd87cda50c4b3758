/*
 * Waits one frame and fades the loading bar in over one second. It then hides the auto-save
 * message and sets IsDone for callers to poll.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class PreloadScreen : MonoBehaviour
{
    [SerializeField]
    private CanvasGroup autoSaveMessage;

    [SerializeField]
    private CanvasGroup loadingBar;

    [SerializeField]
    private float autoSaveMessageTime = 1f;

    public bool IsDone { get; private set; }

    private IEnumerator Start ()
    {
        yield return 0f;

        yield return Extensions.SmoothstepFadeCanvasGroup(loadingBar, 0f, 1f, 1f);
        autoSaveMessage.alpha = 0f;

        IsDone = true;
    }
}
