/*
 * Defines three dialogue phases: a quest-aware branching text phase, a plain branching text phase
 * and an end phase. The quest-aware phase rotates its outs and all parallel per-choice lists by
 * one before passing them to QuestPhase. On Continue it turns the chosen visible position into a
 * stored index through the quest data's out map.
 */
using System.Collections.Generic;
using DialoguerEditor;
using UnityEngine;

namespace DialoguerCore {

    public class BranchedQuestTextPhase : QuestPhase {
        // ^ A Text Phase which tranfers players to one of several telephases based on the available Quest options
        // ^ Simply a Text Phase with QuestData and CHOICE_WINDOW Type

        // public properies
        public readonly List<string> choices;
        public readonly List<DialogueEditorQuestTypes> questTypes;
        public readonly List<Quest.QuestStatus> questStatuses;
        public readonly List<string> questNames;
        public readonly List<string> graphNames;

        /// <summary>
        /// Every parallel list, outs included, gets the same rotation, so index i still names the
        /// same choice in each; the original first entry ends up last, where DialoguerTextQuestData
        /// always shows it whenever its type is QuestStatus or Condition.
        /// </summary>
        public BranchedQuestTextPhase(string text, List<string> choices, string themeName,
                                 bool newWindow, string name, string portrait, string metadata, string audio, float audioDelay, Rect rect, List<int> outs, List<DialogueEditorQuestTypes> questTypes, List<Quest.QuestStatus> questStatuses, List<string> questNames, List<string> graphNames)
            : base(text, themeName, newWindow, name, portrait, metadata, audio, audioDelay, rect, Rearrange(outs), Rearrange(questTypes), Rearrange(questStatuses), Rearrange(questNames), Rearrange(graphNames), Rearrange(choices)) {

            // Rotates the same input again into a separate list with the same order that the base
            // received.
            this.choices = Rearrange(choices);

            this.questTypes = Rearrange(questTypes);
            this.questStatuses = Rearrange(questStatuses);
            this.questNames = Rearrange(questNames);
            this.graphNames = Rearrange(graphNames);
        }

        protected override void onStart() { }

        /// <summary>
        /// nextPhaseId is a position among the choices last shown, not an index into the stored
        /// lists.
        /// </summary>
        public override void Continue(int nextPhaseId) {
            // Closes the window before moving on when this phase opened a new one.
            if (data.NewWindow) DialoguerEventManager.dispatchOnWindowClose();
            // The cast holds because QuestPhase always fills data with a DialoguerTextQuestData;
            // OutMap is a shared dictionary, so this unboxed copy sees the map built when Choices
            // was last read, and GetOut throws if Choices was never read.
            var qData = (DialoguerTextQuestData)data;
            base.Continue(qData.GetOut(nextPhaseId));
            // Marked complete only after base.Continue has run with the translated index.
            this.state = PhaseState.Complete;
        }

        /// <summary>
        /// Moves the first element to the end, so [5, 7, 9] becomes [7, 9, 5]; a null or empty list
        /// throws at original[0].
        /// </summary>
        private static List<T> Rearrange<T>(List<T> original) {
            List<T> output = new List<T>();
            for (int i = 1; i < original.Count; i++) output.Add(original[i]);
            output.Add(original[0]);
            return output;
        }

        public override string ToString() {
            return "Branched Quest Text Phase\n";
        }
    }

    public class BranchedTextPhase : TextPhase {
        // ^ A Text Phase which tranfers players to one of several telephases based on user feedback
        // > Simply a Text Phase with CHOICE_WINDOW Type

        // public properies
        public readonly List<string> choices;

        /// <summary>
        /// Unlike the quest variant, choices and outs go to the base in their given order.
        /// </summary>
        public BranchedTextPhase(string text, List<string> choices, string themeName,
                                bool newWindow, string name, string portrait, string metadata, string audio, float audioDelay, Rect rect, List<int> outs, bool isLocalized)
            : base(text, themeName, newWindow, name, portrait, metadata, audio, audioDelay, rect, outs, isLocalized, choices) {
            this.choices = choices;
        }

        /**
         * Debugging info
         */
        public override string ToString() {
            // Pairs choice i with outs[i], so outs must have at least as many entries as choices.
            string outstring = string.Empty;
            for (int i = 0; i < choices.Count; i++) {
                outstring += i + ": " + choices[i] + " : Out " + outs[i] + "\n";
            }
            return "Branched Text Phase" + data.ToString() + "\n" + outstring;
        }
    }

    public class EndPhase : AbstractDialoguePhase {
        /// <summary>
        /// Passes null outs because the end phase leads nowhere.
        /// </summary>
        public EndPhase() :
            base(null) {
        }

        /**
         * Debugging info
         */
        public override string ToString() {
            return "End Phase\n";
        }

    }
}
