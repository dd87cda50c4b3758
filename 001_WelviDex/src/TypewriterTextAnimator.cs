using System;
using TMPro;
using UnityEngine;

/// <summary>
/// The dialogue box's text animator: writes a line into its text character by character (a
/// rich-text tag at once), and says it is done once the whole line is shown.
/// </summary>
public class TypewriterTextAnimator : MonoBehaviour, ITextAnimator
{
    #region Fields

    [SerializeField]
    private TextMeshProUGUI label;

    [SerializeField]
    private float charactersPerSecond = 40f;

    private string line = string.Empty;

    /// <summary>
    /// How much of the line is written, tags included.
    /// </summary>
    private int written;

    private int visibleWritten;

    private float revealTime;

    private bool animating;

    #endregion

    #region Events

    public event Action OnAnimationFinished;

    #endregion

    #region MonoBehaviour

    private void Awake()
    {
        if (label == null)
        {
            label = GetComponent<TextMeshProUGUI>();
        }
    }

    private void Update()
    {
        if (!animating)
        {
            return;
        }

        if (written < line.Length)
        {
            revealTime += Time.deltaTime;
            Reveal(Mathf.FloorToInt(revealTime * charactersPerSecond));
        }

        if (written >= line.Length)
        {
            Finish();
        }
    }

    #endregion

    #region ITextAnimator

    public void StartAnimation(string text)
    {
        line = text ?? string.Empty;
        written = 0;
        visibleWritten = 0;
        revealTime = 0f;
        animating = true;
        Reveal(0);
    }

    /// <summary>
    /// Shows the rest of the line at once; the line is done now.
    /// </summary>
    public void SkipToEnd()
    {
        if (!animating)
        {
            return;
        }

        if (written < line.Length)
        {
            Reveal(int.MaxValue);
        }

        Finish();
    }

    #endregion

    /// <summary>
    /// Writes the line up to <paramref name="visibleCount"/> visible characters, with the tags
    /// that follow them.
    /// </summary>
    private void Reveal(int visibleCount)
    {
        while (written < line.Length && (visibleWritten < visibleCount || TagLength(written) > 0))
        {
            int tag = TagLength(written);
            if (tag > 0)
            {
                written += tag;
            }
            else
            {
                written++;
                visibleWritten++;
            }
        }

        if (label != null)
        {
            label.text = line.Substring(0, written);
        }
    }

    /// <summary>
    /// The length of the rich-text tag that starts at <paramref name="index"/>, or 0.
    /// </summary>
    private int TagLength(int index)
    {
        if (line[index] != '<')
        {
            return 0;
        }

        int close = line.IndexOf('>', index);
        return close < 0 ? 0 : close - index + 1;
    }

    private void Finish()
    {
        animating = false;
        var handler = OnAnimationFinished;
        if (handler != null)
        {
            handler();
        }
    }
}
