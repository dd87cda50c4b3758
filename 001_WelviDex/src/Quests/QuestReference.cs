/*
 * Serialized pointer to a quest action. In GraphAction mode it names a graph and a quest to reach
 * in it. In QuestAction mode it names a quest and a status. QuestManager reads Mode to decide
 * which fields apply.
 */
using System;
using UnityEngine;

namespace Quests
{
	[Serializable]
	public class QuestReference
	{
		[SerializeField]
		[HideInInspector]
		private QuestMode
			mode;

		[SerializeField]
		private string
			graphName = string.Empty;

		[SerializeField]
		private string
			questName = string.Empty;

		[SerializeField]
		private Quest.QuestStatus
			status = Quest.QuestStatus.Completed;

		public enum QuestMode
		{
			GraphAction,
			QuestAction
		}

		public QuestReference ()
		{
		}

		public string GraphName { get { return graphName; } set { graphName = value; } }

		public string QuestName { get { return questName; } set { questName = value; } }

		public Quest.QuestStatus Status { get { return status; } set { status = value; } }

		public QuestMode Mode { get { return mode; } set { mode = value; } }

		public override string ToString ()
		{
			if (mode == QuestMode.GraphAction) {
				return string.Format ("{0} : {1}", graphName, questName);
			} else if (mode == QuestMode.QuestAction) {
				return string.Format ("{0} : {1}", questName, status);
			}
			// Falls back to the type name for any mode value outside the two cases.
			return base.ToString ();
		}
	}
}
