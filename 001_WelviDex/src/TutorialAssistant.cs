using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The on-screen tutorial prompt: the translated action of a tutorial part, the condition under
/// which it applies, and that part's layout of button prompts (action sprites, which show the
/// button of the device in use), shown until <see cref="Hide"/>.
/// </summary>
public class TutorialAssistant : MonoBehaviour
{
    [SerializeField]
    private CanvasGroup canvasGroup;
    [SerializeField]
    private Text actionText;
    [SerializeField]
    private Text conditionText;

    /// <summary>
    /// The button prompts of each tutorial part, indexed by <see cref="Tutorial.TutorialPart"/>;
    /// only the shown part's layout is active.
    /// </summary>
    [SerializeField]
    private GameObject[] layouts;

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

        SetLayout((int)part);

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

        SetLayout(-1);
    }

    /// <summary>
    /// Activates the layout at <paramref name="index"/> and deactivates the others (all of them
    /// for -1).
    /// </summary>
    private void SetLayout(int index)
    {
        if (layouts == null)
        {
            return;
        }

        for (int i = 0; i < layouts.Length; i++)
        {
            if (layouts[i] != null)
            {
                layouts[i].SetActive(i == index);
            }
        }
    }
}
