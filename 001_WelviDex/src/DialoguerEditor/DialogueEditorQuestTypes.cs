namespace DialoguerEditor
{
    /// <summary>
    /// How a quest phase uses its quest. SetQuestPhase sets a quest's status (QuestStatus) or advances
    /// a graph past a quest (OnQuest); a choice of a quest text phase shows while a quest has a status
    /// (QuestStatus) or while a graph is on a quest (Condition).
    /// </summary>
    public enum DialogueEditorQuestTypes
    {
        QuestStatus,
        OnQuest,
        Condition
    }
}
