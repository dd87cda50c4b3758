// Stand-in for Dialoguer: what a text phase hands to its listeners.
using UnityEngine;

/// <summary>
/// The data of a text phase (text, speaker, window, choices), as the onTextPhase event carries it.
/// </summary>
public interface IDialoguerTextData
{
	/// <summary>The text as written in the data (a localization key when localized).</summary>
	string RawText { get; }

	/// <summary>The text with its dialogue variables filled in.</summary>
	string Text { get; }

	string Theme { get; }

	bool NewWindow { get; }

	string Name { get; }

	string Portrait { get; }

	string Metadata { get; }

	string Audio { get; }

	float AudioDelay { get; }

	Rect Rect { get; }

	bool usingPositionRect { get; }

	bool IsLocalized { get; }

	/// <summary>The choices to show, or null for plain text.</summary>
	string[] Choices { get; }

	DialoguerTextPhaseType WindowType { get; }
}
