/*
 * When its world piece activates, makes the trigger unavailable if QuestManager.Resolve returns
 * true for the quest reference.
 */
using Quests;
using UnityEngine;

public class WorldTriggerQuestDisabler : MonoBehaviour, IActivateWorldReceiver
{
	[SerializeField]
	private Trigger trigger;
	[SerializeField]
	private QuestReference questReference;

	public void Activate(WorldPiece piece)
	{
		if (QuestManager.Resolve(questReference))
		{
			trigger.MakeUnavailable();
		}
	}
}
