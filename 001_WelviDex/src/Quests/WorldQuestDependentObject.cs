/*
 * Makes a world object refresh its quest-dependent state through ResolveState. It refreshes on any
 * quest or graph change, or only when its world piece is activated, depending on
 * ResolveOnlyOnActivation.
 */
using WelviDex.Storage;
using WelviDex.Logger;
using UnityEngine;

namespace Quests
{
	public class WorldQuestDependentObject : BaseQuestDependentObject, IActivateWorldReceiver
	{
		[SerializeField]
		private bool resolveOnlyOnActivation = false;

		public bool ResolveOnlyOnActivation { get { return resolveOnlyOnActivation; } set { resolveOnlyOnActivation = value; } }


		/// <summary>
		/// Events are wired only when not restricted to activation. OnDisable checks the same flag,
		/// so both sides match as long as the flag is unchanged while enabled.
		/// </summary>
		private void OnEnable ()
		{
			if(!ResolveOnlyOnActivation){
				QuestManager.OnGraphUpdated += OnGraphUpdated;
				QuestManager.OnSetQuest += OnSetQuest;
			}
		}

		private void OnDisable ()
		{
			if(ResolveOnlyOnActivation)
				return;

			QuestManager.OnGraphUpdated -= OnGraphUpdated;
			QuestManager.OnSetQuest -= OnSetQuest;
		}

		#region IActivateWorldReceiver implementation

		/// <summary>
		/// Resolves on activation whatever the flag, so activation-only objects still update.
		/// </summary>
		public void Activate (WorldPiece piece)
		{
			ResolveState ();
		}

		#endregion

		private void OnSetQuest (Quest quest)
		{
			ResolveState ();
		}

		private void OnGraphUpdated (QuestGraph questGraph, Quest quest, Quest connectedQuest)
		{
			ResolveState ();
		}
	}
}
