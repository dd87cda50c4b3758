/*
 * Builds a text phase whose display data also carries per-choice quest conditions. The constructor
 * gives the outs to the base phase and packs everything else into a DialoguerTextQuestData. That
 * data is kept behind the IDialoguerTextData interface, with localization always off.
 */
using System.Collections.Generic;
using DialoguerEditor;
using UnityEngine;

namespace DialoguerCore {
    public class QuestPhase : AbstractDialoguePhase {

        // public properties
        public readonly IDialoguerTextData data;

        /**
         * Constructor
         */
        public QuestPhase(string text, string themeName,
                          bool newWindow, string name, string portrait, string metadata, string audio, float audioDelay, Rect rect,
                          List<int> outs, List<DialogueEditorQuestTypes> questTypes, List<Quest.QuestStatus> questStatuses, List<string> questNames, List<string> graphNames, List<string> choices = null)
            : base(outs) {
            // Assigning the struct to the interface field boxes it, so later property reads on
            // data act on that one boxed instance.
            data = new DialoguerTextQuestData(text, themeName, newWindow, name, portrait, metadata, audio, audioDelay, rect, choices, questTypes, questStatuses, questNames, graphNames, false);
        }

        /**
         * Debugging info
         */
        public override string ToString() {
            // Shows only the first out, even when there are several choices.
            return "Text Phase" + data.ToString() + "\nOut: " + outs[0] + "\n";
        }
    }
}
