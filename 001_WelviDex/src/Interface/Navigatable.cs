using System;
using UnityEngine;

namespace Interface
{
    /// <summary>
    /// Abstract base class for all screens so that more complicated screen
    /// stacks can be used for the UI.
    /// </summary>
    [Serializable]
    public abstract class Navigatable : MonoBehaviour
    {
        /// <summary>
        /// When set, a screen restores the control that was selected when it was left, rather than
        /// its default.
        /// </summary>
        [SerializeField]
        private bool retainSelectionInformation;

        public bool RetainSelectionInformation
        {
            get { return retainSelectionInformation; }
            protected set { retainSelectionInformation = value; }
        }

        public abstract string Name { get; }

        public abstract bool CanNavigateFrom { get; }

        public abstract bool CanNavigateTo { get; }

        public abstract bool IsDirty { get; set; }

        public abstract bool CanInteractWith { get; }

        public abstract void NavigateTo(ScreenStack.Direction direction);

        public abstract void NavigateFrom(ScreenStack.Direction direction);

        public abstract void ResetState();
    }
}
