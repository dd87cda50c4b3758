using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// This screen is a transition between one scene and the next. It has text, of course, and it just sits there
/// until it is "cleared" or "cleaned". It's meant to emulate clearing a video card's memory, effectively.
/// 
/// A loading bar appears next to the text as well, to give the user something to visually track.
/// </summary>
public class CleanUpScreen : MonoBehaviour
{
    [SerializeField]
    private LoadingBar loadingBar;
    
    // Use this for initialization
    private void Start()
    {
        loadingBar.Value = 0;
    }

    /// <summary>
    /// Both fades take one second and act on the nearest CanvasGroup at or above the loading bar.
    /// </summary>
    public void FadeIn()
    {
        StartCoroutine(Extensions.SmoothstepFadeCanvasGroup(loadingBar.GetComponentInParent<CanvasGroup>(), 0f, 1f, 1f));
    }

    public void FadeOut()
    {
        StartCoroutine(Extensions.SmoothstepFadeCanvasGroup(loadingBar.GetComponentInParent<CanvasGroup>(), 1f, 0f, 1f));
    }

    public void SetProgress(float progress)
    {
        loadingBar.Value = progress;
    }
}
