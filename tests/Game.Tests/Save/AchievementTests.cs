using Galaxy.Api;
using Host;
using Quests;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests.Save
{
	public class AchievementTests
	{
		/// <summary>
		/// Only the unlocked flag matters; the unlock time is read because the call needs it by
		/// reference.
		/// </summary>
		private static bool Unlocked(string name)
		{
			bool unlocked = false;
			uint time = 0;
			GalaxyInstance.Stats().GetAchievement(name, ref unlocked, ref time);
			return unlocked;
		}

		private static void Type(string command)
		{
			Object.FindObjectOfType<CLogInput>().GetComponent<InputField>().text = command;
			EngineHost.PressKey(KeyCode.Return);
			EngineHost.Step(3);
		}

		[Fact]
		public void RewardsTheMapTheSpiritsAndTheConsoleSetAndClearAchievementsOnThePlatformOneAfterAnother()
		{
			using (new StartRun(SaveRun.WithQuests("talkedToFox", "talkedToDeer")))
			{
				SaveRun.ToMainMenu();
				SaveRun.ToOverworld();
				Engine.Build(() =>
				{
					// The achievement names are the platform's keys and must match exactly for
					// Unlocked to see them.
					Engine.Set(IntroCaveScene.TriggerVolume(null, "Fox statue", new Vector3(20f, 1f, -20f), new Vector3(4f, 4f, 8f)).AddComponent<RewardAchievementTrigger>(), "achievementName", "FOUND_FOX_STATUE");
					Engine.Set(IntroCaveScene.TriggerVolume(null, "South", new Vector3(45f, 1f, -20f), new Vector3(4f, 4f, 8f)).AddComponent<AreaRepresentation>(), "area", AreaContent.Areas[3]);
					// The map achievement needs all three areas, but only area 3 has a volume
					// here. It must therefore stay locked right after the statue, until the walk
					// finishes the rest.
					Engine.Set(new GameObject("Cartographer").AddComponent<CartographerAchievement>(), "areas", new[] { AreaContent.Areas[0], AreaContent.Areas[3], AreaContent.Areas[2] });
					Engine.Set(new GameObject("Spirits").AddComponent<AttunedWithSpiritsAchievement>(), "quests", new[]
					{
						new QuestReference { Mode = QuestReference.QuestMode.QuestAction, QuestName = "talkedToFox", Status = Quest.QuestStatus.Completed },
						new QuestReference { Mode = QuestReference.QuestMode.QuestAction, QuestName = "talkedToDeer", Status = Quest.QuestStatus.Completed },
					});
				});

				EngineHost.HoldKey(KeyCode.W);
				Engine.RunUntil(() => Unlocked("FOUND_FOX_STATUE"), 5, "the statue's reward");
				Assert.False(Unlocked("COMPLETED_MAP"));
				Engine.RunUntil(() => Unlocked("COMPLETED_MAP"), 15, "the whole map");
				EngineHost.ReleaseKey(KeyCode.W);

				QuestManager.SetQuest("talkedToFox", Quest.QuestStatus.Completed);
				EngineHost.Step(2);
				// Attunement needs both quests completed, so one alone must not unlock it.
				Assert.False(Unlocked("TALK_TO_SPIRIT_ANIMALS"));
				QuestManager.SetQuest("talkedToDeer", Quest.QuestStatus.Completed);
				EngineHost.Step(2);
				Assert.True(Unlocked("TALK_TO_SPIRIT_ANIMALS"));

				EngineHost.PressKey(KeyCode.BackQuote);
				Engine.RunUntil(() => SaveRun.Selected == "Input", 1, "the console");
				// Clear, award, clear on the same name shows the console both sets and resets.
				// DOWN_THE_WELL shows award works for a name no trigger here sets.
				Type("achievement clear COMPLETED_MAP");
				Assert.False(Unlocked("COMPLETED_MAP"));
				Type("achievement award COMPLETED_MAP");
				Assert.True(Unlocked("COMPLETED_MAP"));
				Type("achievement clear COMPLETED_MAP");
				Assert.False(Unlocked("COMPLETED_MAP"));
				Type("achievement award DOWN_THE_WELL");
				Assert.True(Unlocked("DOWN_THE_WELL"));
				Assert.Empty(EngineHost.Exceptions);
			}
		}
	}
}
