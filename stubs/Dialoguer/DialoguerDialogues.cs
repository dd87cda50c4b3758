// Stand-in for Dialoguer: the enum of dialogues that the Dialoguer editor generates from the dialogue data.

/// <summary>
/// One value per dialogue of the dialogue data, the value being the dialogue's id (its index in the
/// data). The data shipped with the game holds no dialogue, so the enum has no named value; a
/// dialogue is reached by its id, e.g. <c>(DialoguerDialogues)0</c>.
/// </summary>
public enum DialoguerDialogues
{
}
