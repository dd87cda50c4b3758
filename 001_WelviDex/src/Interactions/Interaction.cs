/*
 * Describes an interaction as four UnityEvents (enter, update, exit and cancel) plus the prompt
 * text in act. Callers register listeners with the Add methods and fire them with Enter, Update,
 * Exit and Reset; with Type.Single, Update sets ShouldEnd and Exit clears it. Equality compares
 * the enter, update and exit events with object.Equals together with the raw act string.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

namespace Interactions
{
    [Serializable]
    public struct Interaction : IEquatable<Interaction>
    {
        // VARIABLES ---------------------------------------------------------------

        [SerializeField]
        private UnityEvent enterAction;
        [SerializeField]
        private UnityEvent exitAction;
        [SerializeField]
        private UnityEvent updateAction;
        [SerializeField]
        private UnityEvent cancelAction;

        [SerializeField]
        private string act;
        /// <summary>
        /// When true, Act returns the translation of act rather than act itself.
        /// </summary>
        [SerializeField]
        private bool localized;

        [SerializeField]
        private Type type;

        // PROPERTIES --------------------------------------------------------------

        public string Act
        {
            get
            {
                if (!this.localized)
                {
                    return act;
                }
                return LocalizationUtility.Translate(act);
            }
            set
            {
                this.act = value;
            }
        }

        public Type Type
        {
            get
            {
                return this.type;
            }
            private set
            {
                this.type = value;
            }
        }

        /// <summary>
        /// Changed only for Type.Single: Update sets it and Exit clears it.
        /// </summary>
        public bool ShouldEnd { get; private set; }

        // METHODS -----------------------------------------------------------------

        public static bool operator ==(Interaction a, Interaction b)
        {
            return a.Equals(b);
        }

        public static bool operator !=(Interaction a, Interaction b)
        {
            return !a.Equals(b);
        }

        public Interaction(string kindOfAct)
            : this(kindOfAct, null, null, null, null)
        {
        }

        public Interaction(string kindOfAct, Type type)
            : this(kindOfAct, null, null, null, null)
        {
            // Assigned after the chained constructor, which leaves the type at its default.
            this.Type = type;
        }

        public Interaction(string kindOfAct, UnityAction enter, UnityAction update, UnityAction exit, UnityAction cancel)
        {
            // Assigning a fresh default first gives every field, including type, localized and
            // ShouldEnd, a value before the events are created.
            this = new Interaction();
            this.enterAction = new UnityEvent();
            this.updateAction = new UnityEvent();
            this.exitAction = new UnityEvent();
            this.cancelAction = new UnityEvent();
            // Goes through the Act setter, which stores the key untranslated.
            Act = kindOfAct;

            if (enter != null)
            {
                this.enterAction.AddListener(enter);
            }
            if (update != null)
            {
                this.updateAction.AddListener(update);
            }
            if (exit != null)
            {
                this.exitAction.AddListener(exit);
            }
            if (cancel != null)
            {
                this.cancelAction.AddListener(cancel);
            }
        }

        public void AddEnterAction(UnityAction action)
        {
            this.enterAction.AddListener(action);
        }

        public void AddUpdateAction(UnityAction action)
        {
            this.updateAction.AddListener(action);
        }

        public void AddExitAction(UnityAction action)
        {
            this.exitAction.AddListener(action);
        }

        public void AddCancelAction(UnityAction action)
        {
            this.cancelAction.AddListener(action);
        }

        public void Enter()
        {
            this.enterAction.Invoke();
        }

        public void Update()
        {
            this.updateAction.Invoke();

            if (this.Type == Type.Single)
            {
                this.ShouldEnd = true;
            }
        }

        public void Exit()
        {
            this.exitAction.Invoke();

            if (this.Type == Type.Single)
            {
                this.ShouldEnd = false;
            }
        }

        public void Reset()
        {
            // Unlike the other firing methods, this one tolerates a missing cancel event.
            if (this.cancelAction != null)
            {
                this.cancelAction.Invoke();
            }
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Multiplies the update event's hash by 397 and XORs it with the hash of the Act
                // text; a null part counts as 0, and overflow wraps because of unchecked.
                return ((this.updateAction != null ? this.updateAction.GetHashCode() : 0) * 397) ^
                       (this.Act != null ? this.Act.GetHashCode() : 0);
            }
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
            {
                return false;
            }
            return obj is Interaction && Equals((Interaction)obj);
        }

        public bool Equals(Interaction other)
        {
            // cancelAction, localized and type take no part in the comparison.
            return Equals(this.updateAction, other.updateAction) &&
                   Equals(this.enterAction, other.enterAction) &&
                   Equals(this.exitAction, other.exitAction) &&
                   string.Equals(act, other.act);
        }
    }
}
