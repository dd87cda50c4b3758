using Quests;
using UnityEngine;

namespace Host
{
	/// <summary>
	/// The quest data QuestManager loads at boot (Resources "Quests/QuestData"): the quests the code
	/// sets or asks for by name, none of them begun, and no quest graphs.
	/// </summary>
	public static class QuestContent
	{
		public const string Path = "Quests/QuestData";

		public static readonly string[] Quests =
		{
			"tutorialFinish", "noTemplesFinished", "oneTempleFinished", "twoTemplesFinished", "threeTemplesFinished", "enteredVoid"
		};

		public static void Register()
		{
			QuestCollection quests = new QuestCollection();
			foreach (string name in Quests)
			{
				quests.Add(name, new Quest(name));
			}

			QuestData data = QuestData.Create(quests, new GraphCollection());
			data.name = "QuestData";
			EngineHost.RegisterResource(Path, data);
		}
	}
}
