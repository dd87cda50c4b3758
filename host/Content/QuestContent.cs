using System.Collections.Generic;
using Quests;
using UnityEngine;

namespace Host
{
	/// <summary>
	/// The quest data QuestManager loads at boot (Resources "Quests/QuestData"): the quests the code
	/// sets or asks for by name, none of them begun, and the quest graphs it names, each a chain of
	/// those quests in the order the code steps through them, standing on its first.
	/// </summary>
	public static class QuestContent
	{
		public const string Path = "Quests/QuestData";

		/// <summary>The quests that belong to no graph.</summary>
		public static readonly string[] Quests = { "tutorialFinish", "enteredVoid", "vMeetKarah" };

		/// <summary>The graphs by name, each with its quests in order.</summary>
		public static readonly Dictionary<string, string[]> Graphs = new Dictionary<string, string[]>
		{
			{ "Intro", new[] { "claimLantern", "introCaveExit", "talkToFox" } },
			{ "Temples", new[] { "noTemplesFinished", "oneTempleFinished", "twoTemplesFinished", "threeTemplesFinished" } },
			{ "Western Zone", new[] { "wKeyCaveOpen", "wKeyPuzzleDone", "wKeyClaim", "wMeetFox", "wTempleOpen", "wTabletClaim", "wTabletDeliver", "wFinished" } },
			{ "Eastern Zone", new[] { "eKeyCaveOpen", "eKeyPuzzleDone", "eKeyClaim", "eMeetFox", "eTempleOpen", "eTabletClaim", "eTabletDeliver", "eFinished" } },
			{ "Northern Zone", new[] { "nKeyPuzzleDone", "nKeyClaim", "nMeetFox", "nTempleOpen", "nTabletClaim", "nTabletDeliver", "nFinished" } },
			{ "t1_erin", new[] { "t1_erin_01", "t1_erin_02" } },
		};

		public static void Register()
		{
			EngineHost.RegisterResource(Path, Create());
		}

		/// <summary>A new copy of the data.</summary>
		public static QuestData Create()
		{
			QuestCollection quests = new QuestCollection();
			foreach (string name in Quests)
			{
				quests.Add(name, new Quest(name));
			}

			GraphCollection graphs = new GraphCollection();
			foreach (KeyValuePair<string, string[]> graph in Graphs)
			{
				foreach (string name in graph.Value)
				{
					quests.Add(name, new Quest(name));
				}

				graphs.Add(graph.Key, Chain(graph.Key, graph.Value));
			}

			QuestData data = QuestData.Create(quests, graphs);
			data.name = "QuestData";
			return data;
		}

		/// <summary>A quest graph that goes through <paramref name="quests"/> in order, standing on the first.</summary>
		public static QuestGraph Chain(string name, params string[] quests)
		{
			List<QuestGraphContainer> steps = new List<QuestGraphContainer>();
			for (int i = 0; i < quests.Length; i++)
			{
				steps.Add(new QuestGraphContainer(quests[i], i + 1 < quests.Length ? new List<int> { i + 1 } : new List<int>()));
			}

			return new QuestGraph(name, steps, 0, -1);
		}
	}
}
