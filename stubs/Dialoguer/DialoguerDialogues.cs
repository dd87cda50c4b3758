// Stand-in for Dialoguer: the enum of dialogues that the Dialoguer editor generates from the dialogue data.

/// <summary>
/// One value per dialogue of the dialogue data, the value being the dialogue's id (its index in the
/// data). The game's plain dialogue data holds the two dialogues of the debug dialogue tester and
/// the intro's.
/// </summary>
public enum DialoguerDialogues
{
	Test = 0,
	QuestTest = 1,
	Intro = 2
}
