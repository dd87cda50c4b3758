/*
 * Groups quest conditions that must all pass.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

namespace Quests
{
	[Serializable]
	public class QuestPrerequisite
	{
		[SerializeField]
		public
		bool
			show;

		/// <summary>
		/// A new prerequisite starts with one default condition, not an empty list.
		/// </summary>
		public QuestPrerequisite ()
		{
			conditions = new List<QuestCondition> ();
			conditions.Add (new QuestCondition ());
		}

		[SerializeField]
		private List<QuestCondition>
			conditions;

		public List<QuestCondition> Conditions { get { return conditions; } }

		public bool Passes ()
		{
			// && stops at the first failing condition, so later conditions are not evaluated. An
			// empty list passes.
			bool allPassed = true;
			for (int i = 0; i < Conditions.Count; i++) {
				allPassed = allPassed && Conditions [i].Passes ();
			}
			return allPassed;
		}
	}
}
