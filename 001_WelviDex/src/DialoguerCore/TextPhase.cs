/*
 * A dialogue phase that carries the display data for one text node. Its onStart does nothing, so
 * the phase stays active until Continue is called from outside. Continue first dispatches a
 * window-close event when the data asks for a new window. It then advances through the base class
 * and marks the phase complete.
 */
using UnityEngine;
using System.Collections.Generic;   // For Lists
using DialoguerCore.Events;         // For dispatching Delegate Events

namespace DialoguerCore
{
    /// <summary>
    /// Class to run Text Phases
    /// </summary>
    public class TextPhase : AbstractDialoguePhase
    {
        /// <summary>
        /// Data for the TextPhase
        /// </summary>
        public readonly IDialoguerTextData data;

	    #region Constructors

	    public TextPhase(string text, string themeName, bool newWindow, string name, 
				 string portrait, string metadata, string audio, 
				 float audioDelay,  Rect rect,List<int> outs, bool isLocalized, List<string> choices = null)
		: base(outs)
	    {
		// All constructor arguments are bundled into a single DialoguerTextData; choices stays
		// null when not given.
		data = new DialoguerTextData(text, themeName, newWindow, name, portrait, 
					     metadata, audio, audioDelay, rect, choices, isLocalized);
	    }

	    #endregion

        #region Overriden methods

        protected override void onStart()
        {
            //nothing
        }

        public override void Continue(int nextPhaseId)
        {

            if (data.NewWindow)
            {
                DialoguerEventManager.dispatchOnWindowClose();
            }

            base.Continue(nextPhaseId);
            // The complete state is set only after base.Continue has already run.
            state = PhaseState.Complete;
        }

        public override string ToString()
        {
            // This reads outs[0], so it needs at least one outgoing link.
            return "Text Phase" + data.ToString() + "\nOut: " + outs[0] + "\n";
        }

        #endregion
    }
}
