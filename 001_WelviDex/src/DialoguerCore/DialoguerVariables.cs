/*
 * Holds the dialogue variables as three separate typed lists of booleans, floats and strings, and
 * can produce an independent copy of them.
 */
using System;
using System.Collections.Generic;

namespace DialoguerCore {

    [Serializable]
    public class DialoguerVariables {

        public readonly List<bool> booleans;
        public readonly List<float> floats;
        public readonly List<string> strings;

        /// <summary>
        /// Stores the given list references as they are, so the caller and this instance share the
        /// same lists.
        /// </summary>
        public DialoguerVariables(List<bool> booleans, List<float> floats, List<string> strings) {
            this.booleans = booleans;
            this.floats = floats;
            this.strings = strings;
        }

        /// <summary>
        /// Copies each list element by element into new lists, so adding to or changing the clone's
        /// lists leaves this instance untouched; a null list here throws.
        /// </summary>
        public DialoguerVariables Clone() {
            var booleans = new List<bool>();
            for (int i = 0; i < this.booleans.Count; i++) {
                booleans.Add(this.booleans[i]);
            }

            var floats = new List<float>();
            for (int i = 0; i < this.floats.Count; i++) {
                floats.Add(this.floats[i]);
            }

            var strings = new List<string>();
            for (int i = 0; i < this.strings.Count; i++) {
                strings.Add(this.strings[i]);
            }

            return new DialoguerVariables(booleans, floats, strings);
        }

    }

}
