/*
 * Moves the Temples quest graph one step per finished temple, through the named count nodes.
 */
using UnityEngine;
using Quests;

public class TempleQuestUtility : MonoBehaviour
{
	private const string NO_TEMPLES = "noTemplesFinished";
	private const string ONE_TEMPLE = "oneTempleFinished";
	private const string TWO_TEMPLES = "twoTemplesFinished";
	private const string THREE_TEMPLES = "threeTemplesFinished";
	private const string GRAPH_NAME = "Temples";
	
	/// <summary>
	/// Finds the node the graph is on and continues to the next count. At the last node it only
	/// marks that quest Completed, as no further node is named.
	/// </summary>
	public static void SetAmountOfTemplesDone ()
	{
		if (QuestManager.IsOn (GRAPH_NAME, NO_TEMPLES)) {
			QuestManager.Continue (GRAPH_NAME, ONE_TEMPLE);
		} else if (QuestManager.IsOn (GRAPH_NAME, ONE_TEMPLE)) {
			QuestManager.Continue (GRAPH_NAME, TWO_TEMPLES);
		} else if (QuestManager.IsOn (GRAPH_NAME, TWO_TEMPLES)) {
			QuestManager.Continue (GRAPH_NAME, THREE_TEMPLES);
		} else if (QuestManager.IsOn (GRAPH_NAME, THREE_TEMPLES)) {
			QuestManager.SetQuest (THREE_TEMPLES, Quest.QuestStatus.Completed);
		}
	}
}
