/*
 * Applies a quest reference the first time something steps into this trigger.
 */
using UnityEngine;

namespace Quests
{
	public class SetQuestOnTrigger : StepTrigger
	{
		[Space (10f)]
		[SerializeField]
		private QuestReference
			questReference;

		private void Start ()
		{
			// Registered in Start, so the listener exists only after the component has started.
			onStepEnterFirstTime.AddListener (() => {
				if (questReference.Mode == QuestReference.QuestMode.GraphAction) {
					QuestManager.Continue (questReference);
				} else if (questReference.Mode == QuestReference.QuestMode.QuestAction) {
					QuestManager.SetQuest (questReference);
				}
			});

		}
	}
}
