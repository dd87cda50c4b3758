/*
 * Keeps quest and quest-graph state as a static runtime copy of a resource-loaded QuestData. It
 * answers status queries and applies changes for the rest of the game. Init or InitAsync loads the
 * default data and subscribes to the storage service. That service writes the runtime data into
 * each save as it is built, and merges saved data back in after a load. Quest changes raise
 * OnSetQuest, and graph moves raise OnGraphUpdated, so world objects can react. Most lookups throw
 * if called before data has been loaded.
 */
using UnityEngine;
using WelviDex.Promises;


using System;
using WelviDex.Storage;
using WelviDex.Logger;

namespace Quests
{
	public static class QuestManager
	{
		// Events
		public static event Action<Quest> OnSetQuest;

		public static event Action<QuestGraph, Quest, Quest> OnGraphUpdated;

		/// <summary>
		/// The data as loaded from resources. It is never changed, and each reset takes a fresh
		/// deep copy of it.
		/// </summary>
		private static QuestData originalData;
		// Instance of runtime data if necessary
		private static QuestData data;

		/// <summary>
		/// Resource path of the default QuestData, passed to ResourceLoader.
		/// </summary>
		private const string DEFAULT_QUESTDATA_DIR = "Quests/QuestData";

		private static Promise initPromise;

		private static IStorage storageService;

		// Load as soon as possible after first scene is done loading
		public static void Init ()
		{
			storageService = ServiceLocator.Resolve<IStorage> ();
			if (storageService != null) {
				storageService.OnSaveConstruct += OnSaveConstruct;
				storageService.OnStartedLoading += promise => promise.Done (OnLoaded);
			}
			LoadDefaultAsync ();
		}

		// Load as soon as possible after first scene is done loading
		public static IPromise InitAsync ()
		{
			// The promise is created once, and later calls return that same instance.
			if (initPromise == null) {
				initPromise = new Promise ();
			}
			LoadDefaultAsync ().Done (d => {
				storageService = ServiceLocator.Resolve<IStorage> ();
				if (storageService != null) {
					storageService.OnSaveConstruct += OnSaveConstruct;
					storageService.OnStartedLoading += promise => promise.Done (OnLoaded);
				}
				initPromise.Resolve ();
			});
			return initPromise;
		}

		private static void OnSaveConstruct (ISave save)
		{
			var sav = save as Save;
			if (sav != null) {
				// Writes the live runtime data into the save, so progress is persisted from
				// whatever state the manager holds now.
				sav.QuestData = data;
			}
		}


		private static void OnLoaded (ISave save)
		{
			var sav = save as Save;
			if (sav != null) {

				// Resets to the defaults first, then merges in the saved progress.
				LoadDefaultAsync ().Done (d => d.Merge (sav.QuestData));
			}
		}

		/// <summary>
		/// Each call throws away runtime progress, replacing data with a new deep copy of the
		/// defaults. The resource is loaded only on the first call, and later calls resolve at once
		/// from the cached original.
		/// </summary>
		public static IPromise<QuestData> LoadDefaultAsync ()
		{
			if (originalData != null) {
				data = originalData.DeepCopy ();
				return Promise<QuestData>.Resolved (data);
			}

			var promise = ResourceLoader.LoadResourceAsync<QuestData> (DEFAULT_QUESTDATA_DIR)
				.Then (d => {
					originalData = d;
					data = originalData.DeepCopy ();
				});
			return promise;
		}

		public static bool QuestExists (string name)
		{
			return data.QuestCollection.ContainsKey (name);
		}

		public static bool IsQuest (string quest, Quest.QuestStatus status)
		{
			Quest q;
			if (GetQuest (quest, out q)) {
				return q.CurrentStatus == status;
			}
			return false;
		}

		public static bool IsQuest (QuestReference reference)
		{
			return IsQuest (reference.QuestName, reference.Status);
		}

		public static bool SetQuest (string quest, Quest.QuestStatus status)
		{
			Quest q;
			if (GetQuest (quest, out q)) {
				q.CurrentStatus = status;
				if (OnSetQuest != null) {
					OnSetQuest (q);
				}
				return true;
			}
			return false;
		}

		public static bool SetQuest (QuestReference reference)
		{
			return SetQuest (reference.QuestName, reference.Status);
		}

		public static bool GetQuest (string name, out Quest quest)
		{
			if (data == null) {
				throw new Exception ("Quest data is null.");
			}
			quest = null;
			// An empty name returns false before the dictionary is consulted.
			if (name == string.Empty) {
				return false;
			}
			if (data.QuestCollection.ContainsKey (name)) {
				quest = data.QuestCollection [name];
				return true;
			}
			return false;
		}

		/// <summary>
		/// Always reports success and leaves the index range to the collection.
		/// </summary>
		public static bool GetQuest (int index, out Quest quest)
		{
			if (data == null) {
				throw new Exception ("Quest data is null.");
			}
			quest = data.QuestCollection.GetByIndex (index);
			return true;
		}

		public static bool GraphExists (string name)
		{
			return data.GraphCollection.ContainsKey (name);
		}

		public static bool GetGraph (string name, out QuestGraph graph)
		{
			if (data == null) {
				throw new Exception ("Quest data is null.");
			}
			graph = null;
			if (name == string.Empty) {
				return false;
			}
			if (data.GraphCollection.ContainsKey (name)) {
				graph = data.GraphCollection [name];
				return true;
			}
			return false;
		}
		// Moves to next graph node, if possible
		public static bool Continue (string graphName, string questName)
		{
			QuestGraph graph;
			Quest quest;
			QuestGraphContainer container;

			if (GetGraph (graphName, out graph) &&
			    GetQuest (questName, out quest) &&
			    graph.GetCurrentContainer (out container)) {

				for (int i = 0; i < container.Connections.Count; i++) {
					QuestGraphContainer childContainer;
					Quest connectedQuest;
					if (graph.GetContainerFromIndex (container.Connections [i], out childContainer) &&
					    data.QuestCollection.TryGetValue (childContainer.Quest, out connectedQuest) &&
					    quest == connectedQuest) {
						graph.Continue (i);
						// container was captured before graph.Continue, so this is the node just
						// left, not the new one.
						var currentNode = data.QuestCollection [container.Quest];
						currentNode.SetStatus (Quest.QuestStatus.Completed);

						if (OnGraphUpdated != null) {
							OnGraphUpdated (graph, quest, connectedQuest);
						}

						return true;
					}
				}
			}
			return false;
		}

		public static bool Continue (QuestReference reference)
		{
			return Continue (reference.GraphName, reference.QuestName);
		}

		/// <summary>
		/// True only when the graph's current node refers to the same Quest object as questName.
		/// Quests are compared by reference after dictionary lookup.
		/// </summary>
		public static bool IsOn (string graphName, string questName)
		{
			QuestGraph graph;
			Quest quest;
			QuestGraphContainer container;
			Quest graphQuest;

			if (GetGraph (graphName, out graph) &&
			    GetQuest (questName, out quest) &&
			    graph.GetCurrentContainer (out container) &&
			    data.QuestCollection.TryGetValue (container.Quest, out graphQuest)) {

				bool result = quest == graphQuest;
				return result;
			}
			return false;
		}

		public static bool IsOn (QuestReference reference)
		{
			return IsOn (reference.GraphName, reference.QuestName);
		}

		/// <summary>
		/// Scans every node in the graph, not only reachable ones, for a node whose quest is
		/// questName.
		/// </summary>
		public static bool Contains (string graphName, string questName)
		{
			QuestGraph graph;
			Quest quest;
			if (GetGraph (graphName, out graph) &&
			    GetQuest (questName, out quest)) {

				for (int i = 0; i < graph.References.Count; i++) {
					QuestGraphContainer container;
					Quest graphQuest;
					if (graph.GetContainerFromIndex (i, out container) &&
					    data.QuestCollection.TryGetValue (container.Quest, out graphQuest) &&
					    quest == graphQuest) {
						return true;
					}
				}
			}
			return false;
		}

		public static bool Contains (QuestReference reference)
		{
			return Contains (reference.GraphName, reference.QuestName);
		}

		/// <summary>
		/// Applies the reference as a change: graph references try to advance, and quest references
		/// set a status.
		/// </summary>
		public static void ResolveAct (QuestReference reference)
		{
			if (reference.Mode == QuestReference.QuestMode.GraphAction) {
				Continue (reference);
			}
			if (reference.Mode == QuestReference.QuestMode.QuestAction) {
				SetQuest (reference);
			}
		}

		/// <summary>
		/// Queries the reference without changing anything: graph references check the current
		/// node, and quest references compare the status.
		/// </summary>
		public static bool Resolve (QuestReference reference)
		{
			if (reference.Mode == QuestReference.QuestMode.GraphAction) {
				return IsOn (reference);
			}
			if (reference.Mode == QuestReference.QuestMode.QuestAction) {
				return IsQuest (reference);
			}
			return false;
		}

		public static string Print ()
		{
			if (data == null) {
				return "No Quest Data Loaded.";
			}

			var bob = new System.Text.StringBuilder ();

			bob.AppendLine ("Quest statuses: ");
			foreach (var kvp in data.QuestCollection) {
				bob.AppendLine (kvp.Value.ToString ());
			}

			bob.AppendLine ("Graph statuses: ");
			foreach (var kvp in data.GraphCollection) {
				bob.AppendLine (kvp.Value.ToString ());
			}

			return bob.ToString ();
		}
	}
}
