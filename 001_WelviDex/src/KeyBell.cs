/*
 * A NorthernKey bell that cannot ring if QuestManager.Resolve(questRef) is true at Awake.
 */
using Quests;
using UnityEngine;

public class KeyBell : NorthernKey.Bell {

	[SerializeField] private QuestReference questRef;

	protected override void Awake() {
		base.Awake();
		if (QuestManager.Resolve(this.questRef)) {
			this.Activated = false;
		} else {
			this.Activated = true;
		}
	}
	
}
