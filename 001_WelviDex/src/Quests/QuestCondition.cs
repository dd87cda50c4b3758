/*
 * Represents one test against quest state that can be switched off or inverted. It is backed by a
 * QuestReference holding the quest name, graph name, wanted status and mode, and Passes picks the
 * QuestManager check by mode and then applies the inversion.
 */
namespace Quests
{
    using System;
    using UnityEngine;

    [Serializable]
    public class QuestCondition
    {
        public QuestCondition()
        {
            enabled = true;
            // Created here so the pass-through properties work on a condition built in code.
            questReference = new QuestReference();
        }

        #region Backer Fields

        [SerializeField]
        private bool enabled;

        [SerializeField]
        private bool invert;

        [SerializeField]
        private QuestReference questReference;

        #endregion

        #region Public Properties

        /// <summary>
        /// These properties read and write the QuestReference directly; the condition keeps no
        /// copies of its own.
        /// </summary>
        public string QuestName { get { return questReference.QuestName; } set { questReference.QuestName = value; } }

        public string GraphName { get { return questReference.GraphName; } set { questReference.GraphName = value; } }

        public Quest.QuestStatus QuestStatus { get { return questReference.Status; } set { questReference.Status = value; } }

        public QuestReference.QuestMode Mode
        {
            get { return questReference.Mode; }
            set { questReference.Mode = value; }
        }

        public bool Enabled
        {
            get { return enabled; }
            set { enabled = value; }
        }

        public bool Invert
        {
            get { return invert; }
            set { invert = value; }
        }

        #endregion

        /// <summary>
        /// Returns true if this specific quest condition passes depending on whether it's inverted and enabled.
        /// </summary>
        /// <returns></returns>
        public bool Passes()
        {
            // A disabled condition fails even when Invert is set, so inversion applies only to
            // enabled conditions.
            if (!Enabled)
            {
                return false;
            }

            if (questReference.Mode == QuestReference.QuestMode.GraphAction)
            {
                // GraphAction ignores Status and asks QuestManager about the graph and quest
                // names; for example, with Invert on, a false answer makes the condition pass.
                var result = QuestManager.IsOn(questReference.GraphName, questReference.QuestName);
                return (Invert ? !result : result);
            }
            else if (questReference.Mode == QuestReference.QuestMode.QuestAction)
            {
                // QuestAction ignores GraphName and compares the named quest's status with the
                // stored one.
                var result = QuestManager.IsQuest(questReference.QuestName, questReference.Status);
                return (Invert ? !result : result);
            }

            // Any mode other than GraphAction or QuestAction always fails.
            return false;
        }

        public override string ToString()
        {
            return questReference.ToString();
        }
    }

}
