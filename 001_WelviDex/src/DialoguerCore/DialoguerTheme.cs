using UnityEngine;

namespace DialoguerCore {
    /// <summary>
    /// Pairs a theme name with its style linkage. Both are fixed at construction.
    /// </summary>
    public class DialoguerTheme {

        // Public properties
        public readonly string name;
        public readonly string linkage;  // Name of the Unity GUIStyle object storing the window appearance data

        /**
         * Constructor
         */
        public DialoguerTheme(string name, string linkage) {
            this.name = name;
            this.linkage = linkage;
        }

    }

}
