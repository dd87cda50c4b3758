namespace Quests
{
    using System;
    using UnityEngine;

    /// <summary>
    /// Object that becomes enabled or disabled based on certain quest prerequisites becoming true. Used for alternative
    /// scenes or cutscenes depending on changes in the QuestManager's state.
    /// </summary>
    /// <seealso cref="UnityEngine.MonoBehaviour" />
    public class QuestDependentObject : BaseQuestDependentObject
    {
        /// <summary>
        /// When set, the object resolves once in Start and subscribes to no events. The flag is
        /// read in OnEnable and OnDisable, so it should be changed only while the object is
        /// disabled, or the handlers may stay subscribed.
        /// </summary>
        [SerializeField]
        private bool resolveOnlyOnStart;

        public bool ResolveOnlyOnStart
        {
            get { return resolveOnlyOnStart; }
            set
            {
                resolveOnlyOnStart = value;
            }
        }

        /// <summary>
        /// Resolves once at Start; the events keep the state current afterwards.
        /// </summary>
        protected virtual void Start()
        {
            ResolveState();
        }

        protected virtual void OnEnable()
        {
            if (!resolveOnlyOnStart)
            {
                QuestManager.OnGraphUpdated += OnGraphUpdated;
                QuestManager.OnSetQuest += OnSetQuest;
            }
        }

        protected virtual void OnDisable()
        {
            if (resolveOnlyOnStart)
                return;

            // Unbind events.
            QuestManager.OnGraphUpdated -= OnGraphUpdated;
            QuestManager.OnSetQuest -= OnSetQuest;
        }

        void OnSetQuest(Quest quest)
        {
            ResolveState();
        }

        void OnGraphUpdated(QuestGraph questGraph, Quest quest, Quest connectedQuest)
        {
            ResolveState();
        }

    }
}
