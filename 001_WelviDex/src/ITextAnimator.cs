using System;

/// <summary>
/// Shows a text over time.
/// </summary>
public interface ITextAnimator
{
    /// <summary>
    /// Raised once the whole text is shown, also after <see cref="SkipToEnd"/>.
    /// </summary>
    event Action OnAnimationFinished;

    void StartAnimation(string text);

    /// <summary>
    /// Shows the rest of the text at once.
    /// </summary>
    void SkipToEnd();
}
