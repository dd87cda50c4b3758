/*
 * Pairs a Dialoguer dialogue with a quest condition that decides whether an NPC may offer it;
 * AbstractNPC calls Available to count usable options and to pick the first one.
 */
using System;
using Quests;
using UnityEngine;

[Serializable]
public class DialogueOption
{
    // VARIABLES ---------------------------------------------------------------

    [SerializeField]
    private DialoguerDialogues dialogue;
    [SerializeField]
    private PrerequisiteType prerequisite;
    [SerializeField]
    private Quest.QuestStatus questStatus;
    /// <summary>
    /// graphName is read only for OnQuest and questStatus only for IsQuest; questName is used by
    /// both.
    /// </summary>
    [SerializeField]
    private string graphName;
    [SerializeField]
    private string questName;

    // PROPERTIES --------------------------------------------------------------

    public DialoguerDialogues Dialogue
    {
        get
        {
            return this.dialogue;
        }
        set
        {
            this.dialogue = value;
        }
    }

    public PrerequisiteType Prerequisite
    {
        get
        {
            return this.prerequisite;
        }
        set
        {
            this.prerequisite = value;
        }
    }

    public Quest.QuestStatus QuestStatus
    {
        get
        {
            return this.questStatus;
        }
        set
        {
            this.questStatus = value;
        }
    }

    public string GraphName
    {
        get
        {
            return this.graphName;
        }
        set
        {
            this.graphName = value;
        }
    }

    public string QuestName
    {
        get
        {
            return this.questName;
        }
        set
        {
            this.questName = value;
        }
    }

    // METHODS -----------------------------------------------------------------

    public enum PrerequisiteType
    {
        /// <summary>
        /// OnQuest is the first member, so a newly serialized option starts with that prerequisite.
        /// </summary>
        OnQuest,
        IsQuest
    }

    public bool Available()
    {
        // IsQuest passes questName and questStatus to QuestManager.IsQuest, and OnQuest passes
        // graphName and questName to QuestManager.IsOn. Any other value, such as an out-of-range
        // cast, yields false.
        switch (this.Prerequisite)
        {
            case PrerequisiteType.IsQuest:
                return QuestManager.IsQuest(this.QuestName, this.QuestStatus);
            case PrerequisiteType.OnQuest:
                return QuestManager.IsOn(this.GraphName, this.QuestName);
            default:
                return false;
        }
    }

    public override string ToString()
    {
        return this.Dialogue.ToString();
    }
}
