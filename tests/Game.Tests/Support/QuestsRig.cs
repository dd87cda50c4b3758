using System;
using System.Collections.Generic;
using DialoguerEditor;
using Host;
using Quests;
using TMPro;
using UnityEngine;

namespace Game.Tests
{
	/// <summary>
	/// What the quest and dialogue tests stand on: the services, quest data and dialogue data as the
	/// boot leaves them, and the sounds the dialogue box plays.
	/// </summary>
	public static class QuestsRig
	{
		/// <summary>
		/// A fresh engine with the input sets, the storage and setting services, the areas and the
		/// <see cref="PlayerRig.Preload"/> as the boot leaves them.
		/// </summary>
		public static void Fresh()
		{
			StartRun.AsBooted();
			World.Reset(new Area[0]);
			World.Initialize();
			PlayerRig.Preload();
			ObjectPool objectPool = ObjectPool.Instance;
			Engine.RunUntil(() => objectPool.Populated, 1f, "object pool populated");
		}

		/// <summary>Loads the quest data and the dialogue data as the boot does.</summary>
		public static void Load(QuestData quests, params DialogueEditorDialogueObject[] dialogues)
		{
			EngineHost.RegisterResource("Quests/QuestData", quests);
			QuestManager.Init();
			bool loaded = false;
			QuestManager.LoadDefaultAsync().Done(data => loaded = true);
			Engine.RunUntil(() => loaded, 1f, "quest data loaded");
			Dialogues(dialogues);
			Dialoguer.Initialize();
		}

		/// <summary>
		/// Registers the host's dialogue data with a level's own <paramref name="dialogues"/> in
		/// place of its first ones (a level's character names its dialogue by id).
		/// </summary>
		public static void Dialogues(params DialogueEditorDialogueObject[] dialogues)
		{
			DialogueEditorMasterObjectWrapper wrapper = DialogueContent.Create();
			wrapper.data.dialogues.RemoveRange(0, dialogues.Length);
			wrapper.data.dialogues.InsertRange(0, dialogues);
			EngineHost.RegisterResource(DialogueContent.Path, wrapper);
		}

		/// <summary>The host's quest data, with a level's own quests (none begun) and graphs besides.</summary>
		public static QuestData Quests(string[] quests, params QuestGraph[] graphs)
		{
			QuestData data = QuestContent.Create();
			foreach (string name in quests)
			{
				data.QuestCollection.Add(name, new Quest(name));
			}

			foreach (QuestGraph graph in graphs)
			{
				data.GraphCollection.Add(graph.Name, graph);
			}

			return data;
		}

		/// <summary>A reference to a step of a quest graph.</summary>
		public static QuestReference OnGraph(string graph, string quest)
		{
			return new QuestReference { Mode = QuestReference.QuestMode.GraphAction, GraphName = graph, QuestName = quest };
		}

		/// <summary>A reference to a quest's status.</summary>
		public static QuestReference Status(string quest, Quest.QuestStatus status)
		{
			return new QuestReference { Mode = QuestReference.QuestMode.QuestAction, QuestName = quest, Status = status };
		}

		/// <summary>A state of a quest-dependent object: <paramref name="shown"/> shows while the reference holds.</summary>
		public static QuestDependentObjectState State(GameObject shown, QuestReference shownWhile)
		{
			QuestDependentObjectState state = new QuestDependentObjectState(shown.transform);
			QuestPrerequisite prerequisite = new QuestPrerequisite();
			Engine.Set(prerequisite.Conditions[0], "questReference", shownWhile);
			state.Prerequisites.Add(prerequisite);
			return state;
		}

		public static DialogueEditorDialogueObject Dialogue(string name, params DialogueEditorPhaseObject[] phases)
		{
			return new DialogueEditorDialogueObject { name = name, phases = new List<DialogueEditorPhaseObject>(phases) };
		}

		/// <summary>A text phase whose text is a localization key.</summary>
		public static DialogueEditorPhaseObject Line(string key, int next)
		{
			DialogueEditorPhaseObject phase = DialogueContent.Text(key, next);
			phase.isLocalized = true;
			return phase;
		}

		/// <summary>
		/// The in-game interface's dialogue box, and the preload's Master Audio object, whose zone-sound map
		/// plays its sounds; call it inside Engine.Build.
		/// </summary>
		public static DialogueBox DialogueBox()
		{
			NpcRig.Sounds();
			return InGameUi.BuildDialogueBox(null);
		}

		/// <summary>
		/// Runs until <paramref name="condition"/> holds, reading the dialogue box as a player does: once
		/// a shown line has stood unchanged for half a second, presses the progress key (E).
		/// </summary>
		public static void RunReading(Func<bool> condition, float maxSeconds, string what)
		{
			string last = null;
			float since = 0f;
			Engine.RunUntil(() =>
			{
				DialogueBox box = UnityEngine.Object.FindObjectOfType<DialogueBox>();
				string text = box == null ? null : box.GetComponentInChildren<TextMeshProUGUI>().text;
				if (text != last)
				{
					last = text;
					since = Time.unscaledTime;
				}
				else if (box != null && box.IsShowing && Time.unscaledTime >= since + 0.5f)
				{
					EngineHost.PressKey(KeyCode.E);
					since = Time.unscaledTime;
				}

				return condition();
			}, maxSeconds, what);
		}
	}
}
