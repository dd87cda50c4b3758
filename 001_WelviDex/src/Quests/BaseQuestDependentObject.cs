/*
 * Chooses which of a list of child objects to show from quest prerequisites: each state pairs a
 * Transform with prerequisites, and ResolveState turns each state's GameObject on or off from
 * them, falling back to one chosen state when none match. Subclasses decide when ResolveState
 * runs, and the Add, Remove and Contains methods edit the state list by Transform.
 */
namespace Quests
{
    using System.Collections.Generic;
    using UnityEngine;

    public abstract class BaseQuestDependentObject : MonoBehaviour
    {
        #region Fields

        [SerializeField]
        private int fallbackIndex = -1;

        [SerializeField]
        private List<QuestDependentObjectState> states = new List<QuestDependentObjectState>();

        #endregion

        #region Properties

        public int FallbackIndex
        {
            get { return fallbackIndex; }

            set
            {
                fallbackIndex = Mathf.Max(value, 0);
            }
        }

        public int StateCount { get { return States.Count; } }

        public List<QuestDependentObjectState> States
        {
            get { return states; }
        }

        #endregion

        #region Indexer

        /// <summary>
        /// No range check is done here; an out-of-range index throws from the list.
        /// </summary>
        public QuestDependentObjectState this[int i]
        {
            get { return States[i]; }
        }

        #endregion

        /// <summary>
        /// Resolves which GameObject to show, based on all states and their prerequisites.
        /// </summary>
        protected void ResolveState()
        {
            bool validStateFound = false;
            // One slot per state, all false at the start; a state with no prerequisites never
            // enters the inner loop and stays false.
            bool[] results = new bool[States.Count];

            // Find a QuestDependentObject that matches.
            for (int j = 0; j < States.Count; j++)
            {
                var state = States[j];

                // A state is active as soon as one of its prerequisites passes.
                for (int k = 0; k < state.Prerequisites.Count && !results[j]; k++)
                {
                    var preqrequisite = state.Prerequisites[k];

                    if (preqrequisite.Passes())
                    {
                        validStateFound = true;
                        results[j] = true;
                        continue;
                    }
                    else
                    {
                        results[j] = false;
                    }
                }
            }
                
                
            // No object found? Find the fallback.
            if(!validStateFound)
            {
                // Only the fallback's GameObject is turned on; a fallback index past the end turns
                // everything off.
                for (int j = 0; j < States.Count; j++)
                {
                    if (States[j].Transform != null)
                    {
                        States[j].Transform.gameObject.SetActive(j == FallbackIndex);
                    }
                }

                return;
            }


            // Several states can pass at once, and every passing state is shown, not just the
            // first.
            for (int j = 0; j < States.Count; j++)
            {
                var activeState = results[j];

                // States without a Transform are skipped in both passes.
                if (States[j].Transform != null)
                {
                        States[j].Transform.gameObject.SetActive(activeState);
                }
            }
        }

        #region Public API

        /// <summary>
        /// Determines whether this script contains the specified object.
        /// </summary>
        /// <param name="transform"></param>
        /// <returns></returns>
        public bool Contains(Transform transform)
        {
            for (int i = 0; i < States.Count; i++)
            {
                if (States[i].Transform == transform)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Adds the specified object to this script with the default parameters.
        /// </summary>
        /// <param name="transform"></param>
        public void Add(Transform transform)
        {
            States.Add(new QuestDependentObjectState(transform));
        }

        /// <summary>
        /// Removes the specified object from this script.
        /// </summary>
        /// <param name="transform"></param>
        public void Remove(Transform transform)
        {
            // Removes only the first state with that Transform; a Transform that isn't in the list
            // is ignored.
            for (int i = 0; i < States.Count; i++)
            {
                if (States[i].Transform == transform)
                {
                    States.RemoveAt(i);
                    return;
                }
            }
        }

        public void RemoveAt(int index)
        {
            // Out-of-range indices are ignored instead of throwing.
            if (index < 0 || index >= StateCount) return;

            States.RemoveAt(index);
        }

        #endregion
    }

}
