using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The on-screen tutorial prompt: the translated action of a tutorial part and the condition under
/// which it applies, shown until <see cref="Hide"/>.
/// </summary>
public class TutorialAssistant : MonoBehaviour
{
    [SerializeField]
    private CanvasGroup canvasGroup;
    [SerializeField]
    private Text actionText;
    [SerializeField]
    private Text conditionText;

    public void ShowLayout(string action, Tutorial.TutorialPart part, string condition)
    {
        if (actionText != null)
        {
            actionText.text = action;
        }
        if (conditionText != null)
        {
            conditionText.text = condition;
        }
        if (canvasGroup != null)
        {
            canvasGroup.alpha = 1f;
        }
    }

    public void Hide()
    {
        if (canvasGroup != null)
        {
            canvasGroup.alpha = 0f;
        }
    }
}
