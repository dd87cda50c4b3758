using System;
using System.Collections.Generic;
using UnityEngine;
using DialoguerEditor;
using Quests;

namespace DialoguerCore
{
    /// <summary>
    /// Set quest phase
    /// </summary>
    public class SetQuestPhase : AbstractDialoguePhase
    {
        /// <summary>
        /// The type of quest this phase will modify
        /// </summary>
        private readonly DialogueEditorQuestTypes questType;
        
        /// <summary>
        /// The quest name
        /// </summary>
        private readonly string questName;

        /// <summary>
        /// The graph name
        /// </summary>
        private readonly string graphName;

        /// <summary>
        /// The quest status
        /// </summary>
        private readonly Quest.QuestStatus questStatus;
        
        /// <summary>
        /// Base constructor
        /// </summary>
        /// <param name="questName">Quest name</param>
        /// <param name="graphName">Name of the graph this quest is a part of</param>
        /// <param name="questType">Quest type</param>
        /// <param name="questStatus">Quest status</param>
        /// <param name="outs">Outs</param>
        public SetQuestPhase(string questName, string graphName, DialogueEditorQuestTypes questType, Quest.QuestStatus questStatus, List<int> outs) : base(outs)
        {
            this.questName = questName;
            this.graphName = graphName;
            this.questType = questType;
            this.questStatus = questStatus;
        }

        /// <summary>
        /// On start, set the quests status imediatly
        /// </summary>
        protected override void onStart()
        {
            // questSet starts false, so a quest type matching neither case below is reported as a
            // failure.
            bool questSet = false;
            switch (questType)
            {
                case DialogueEditorQuestTypes.OnQuest:
                    questSet = Quests.QuestManager.Continue(graphName, questName);
                    break;

                case DialogueEditorQuestTypes.QuestStatus:
                    questSet = Quests.QuestManager.SetQuest(questName, questStatus);
                    break;
            }

            // A failed quest update only logs a warning. The dialogue is not stopped.
            if(!questSet)
            {
                Debug.LogWarning(String.Format("[SetQuestPhase] [Graph Name: {0}][Quest Name: {1}] Failed to set quest status", graphName, questName));
            }

            // Always advances through out 0, whether or not the quest was set, and only then marks
            // the phase complete.
            Continue(0);
            state = PhaseState.Complete;
        }

        public override string ToString()
        {
            return "Set Quest Phase";
        }
    }
}
