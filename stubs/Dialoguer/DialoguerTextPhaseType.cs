// Stand-in for Dialoguer: the kinds of window a text phase asks for.

/// <summary>
/// Whether a text phase shows plain text or text with choices.
/// </summary>
public enum DialoguerTextPhaseType
{
	DIALOGUER_WINDOW,
	CHOICE_WINDOW
}
