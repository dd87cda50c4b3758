// Stand-in for Dialoguer: the data of a plain or branched text phase.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Text-phase data as written in the dialogue data; its choices (if any) are all shown.
/// </summary>
public struct DialoguerTextData : IDialoguerTextData
{
	private readonly string[] choices;

	public DialoguerTextData(string text, string themeName, bool newWindow, string name, string portrait, string metadata,
		string audio, float audioDelay, Rect rect, List<string> choices, bool isLocalized)
		: this()
	{
		RawText = text;
		Theme = themeName;
		NewWindow = newWindow;
		Name = name;
		Portrait = portrait;
		Metadata = metadata;
		Audio = audio;
		AudioDelay = audioDelay;
		Rect = rect;
		IsLocalized = isLocalized;
		this.choices = choices == null ? null : choices.ToArray();
	}

	public string RawText { get; private set; }

	public string Theme { get; private set; }

	public bool NewWindow { get; private set; }

	public string Name { get; private set; }

	public string Portrait { get; private set; }

	public string Metadata { get; private set; }

	public string Audio { get; private set; }

	public float AudioDelay { get; private set; }

	public Rect Rect { get; private set; }

	public bool IsLocalized { get; private set; }

	public string Text
	{
		get { return DialoguerUtils.insertTextPhaseStringVariables(RawText); }
	}

	public string[] Choices
	{
		get { return choices == null ? null : (string[])choices.Clone(); }
	}

	public bool usingPositionRect
	{
		get { return !(Rect.x == 0f && Rect.y == 0f && Rect.width == 0f && Rect.height == 0f); }
	}

	public DialoguerTextPhaseType WindowType
	{
		get { return choices == null ? DialoguerTextPhaseType.DIALOGUER_WINDOW : DialoguerTextPhaseType.CHOICE_WINDOW; }
	}

	public override string ToString()
	{
		return "\nTheme ID: " + Theme +
			"\nNew Window: " + NewWindow +
			"\nName: " + Name +
			"\nPortrait: " + Portrait +
			"\nMetadata: " + Metadata +
			"\nAudio Clip: " + Audio +
			"\nAudio Delay: " + AudioDelay +
			"\nRect: " + Rect +
			"\nRaw Text: " + RawText;
	}
}
