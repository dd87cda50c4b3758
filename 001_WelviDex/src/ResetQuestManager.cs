/*
 * Resets quest progress to the loaded defaults when this object starts.
 */
using UnityEngine;

public class ResetQuestManager : MonoBehaviour
{
	void Start ()
	{
		Quests.QuestManager.LoadDefaultAsync ();
	}
}
