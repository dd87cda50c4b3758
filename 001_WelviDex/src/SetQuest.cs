/*
 * Applies each configured quest reference through QuestManager when Set is called.
 */
using UnityEngine;

public class SetQuest : MonoBehaviour
{
	[SerializeField]
	private Quests.QuestReference[] questReferences = default(Quests.QuestReference[]);

	public void Set ()
	{
		foreach (var reference in questReferences) {
			Quests.QuestManager.ResolveAct (reference);
		}
	}
}
