namespace Quests
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    /// <summary>
    /// A GameObject and its prerequisites that are dependent on certain quest conditions to show up.
    /// </summary>
    [Serializable]
    public class QuestDependentObjectState
    {
        public QuestDependentObjectState(Transform transform)
        {
            Transform = transform;
        }

        [SerializeField]
        private Transform transform;

        /// <summary>
        /// The GameObject.
        /// </summary>
        public Transform Transform
        {
            get { return transform; }
            private set { transform = value; }
        }

        [SerializeField]
        public bool show;

        [SerializeField]
        private List<QuestPrerequisite> prerequisites = new List<QuestPrerequisite>();

        /// <summary>
        /// Prerequisite to adhere to as described by the Quests.
        /// </summary>
        public List<QuestPrerequisite> Prerequisites
        {
            get { return prerequisites; }
        }
        /// <summary>
        /// Returns true if this dependent object passes all the prerequisites.
        /// <para>If there are no prerequisites, false is returned.</para>
        /// </summary>
        /// <returns></returns>
        public bool Passes()
        {
            if (Prerequisites.Count == 0)
            {
                return false;
            }

            for (int i = 0; i < Prerequisites.Count; i++)
            {
                if (!Prerequisites[i].Passes())
                {
                    return false;
                }
            }

            return true;
        }
    }

}
