/*
 * At Start, makes the referenced trigger unavailable when QuestManager.Resolve returns true for
 * the quest reference.
 */
using Quests;
using UnityEngine;

public class TriggerQuestDisabler : MonoBehaviour
{
	[SerializeField]
	private Trigger trigger;
	[SerializeField]
	private QuestReference questReference;
	
	private void Start()
	{
		if (QuestManager.Resolve(questReference))
		{
			trigger.MakeUnavailable();
		}
	}
}
