using UnityEngine;
using DarkTonic.MasterAudio;
using DialoguerEditor;
using Host;
using Quests;
using WellFired;

namespace Game.Tests
{
	/// <summary>
	/// What the NPC, cinema, audio and effects tests build. Their player is the host's player prefab with
	/// the Player script itself kept off, so that only the parts these jobs read run (Player.Instance,
	/// its transform and collider).
	/// </summary>
	public static class NpcRig
	{
		/// <summary>The player standing at <paramref name="position"/>; call it inside Engine.Build.</summary>
		public static Player Player(Vector3 position)
		{
			Player player = PlayerPrefab.BuildPlayer(position);
			player.enabled = false;
			return player;
		}

		/// <summary>Walks the player by <paramref name="offset"/> through its controller, as its movement does.</summary>
		public static void Walk(Player player, Vector3 offset)
		{
			player.GetComponent<CharacterController>().Move(offset);
		}

		/// <summary>
		/// The session's camera, following <paramref name="target"/>, and the preload's mixer manager with the
		/// main mixer, as the host builds them (the game makes its main audio listener and pause handler when
		/// first asked). Call it inside Engine.Build.
		/// </summary>
		public static CameraController Camera(Transform target)
		{
			AudioContent.Register();
			PreloadScene.BuildMixerManager();
			return PlayerPrefab.BuildCamera(target);
		}

		/// <summary>The preload's Master Audio object, enabled, and the sound groups named; call it inside Engine.Build.</summary>
		public static void Sounds(params string[] groups)
		{
			MasterAudioHost.RegisterSoundGroups(groups);
			PreloadScene.BuildMasterAudioObject().gameObject.SetActive(true);
		}

		/// <summary>
		/// A sequence as a cutscene prefab holds it: the sequencer, one timeline container with one event
		/// timeline, and the given events under it. Call it inside Engine.Build.
		/// </summary>
		public static USSequencer Sequence(string name, float duration, params USEventBase[] events)
		{
			USSequencer sequence = new GameObject(name).AddComponent<USSequencer>();
			sequence.Duration = duration;
			GameObject container = new GameObject("Container");
			container.transform.SetParent(sequence.transform, false);
			container.AddComponent<USTimelineContainer>();
			GameObject timeline = new GameObject("Events");
			timeline.transform.SetParent(container.transform, false);
			timeline.AddComponent<USTimelineEvent>();
			foreach (USEventBase e in events)
			{
				e.transform.SetParent(timeline.transform, false);
			}

			return sequence;
		}

		/// <summary>An event of a sequence, firing at <paramref name="fireTime"/>.</summary>
		public static T Event<T>(float fireTime, float duration = -1f) where T : USEventBase
		{
			T e = new GameObject(typeof(T).Name).AddComponent<T>();
			e.FireTime = fireTime;
			e.Duration = duration;
			return e;
		}

		/// <summary>
		/// Quest data as the game ships it at Resources/Quests/QuestData, holding the named quests (not yet
		/// discovered), loaded by the quest manager.
		/// </summary>
		public static void Quests(params string[] names)
		{
			QuestCollection quests = new QuestCollection();
			foreach (string name in names)
			{
				quests.Add(name, new global::Quest(name));
			}

			EngineHost.RegisterResource("Quests/QuestData", QuestData.Create(quests, new GraphCollection()));
			QuestManager.LoadDefaultAsync();
		}

		/// <summary>
		/// Dialogue data as the game ships it: dialogue 0 says one text line for each metadata string
		/// given (in order), then ends. Dialoguer is set up with it.
		/// </summary>
		public static DialoguerDialogues Dialogue(params string[] lineMetadata)
		{
			DialogueEditorDialogueObject dialogue = new DialogueEditorDialogueObject();
			for (int i = 0; i < lineMetadata.Length; i++)
			{
				DialogueEditorPhaseObject line = DialogueContent.Text("Line " + i, i + 1);
				line.metadata = lineMetadata[i];
				dialogue.phases.Add(line);
			}

			dialogue.phases.Add(DialogueContent.End());

			QuestsRig.Dialogues(dialogue);
			Dialoguer.Initialize();
			return (DialoguerDialogues)0;
		}

		/// <summary>A dialogue option available while the quest is still undiscovered.</summary>
		public static DialogueOption Option(DialoguerDialogues dialogue, string questName)
		{
			DialogueOption option = new DialogueOption();
			option.Dialogue = dialogue;
			option.Prerequisite = DialogueOption.PrerequisiteType.IsQuest;
			option.QuestName = questName;
			option.QuestStatus = global::Quest.QuestStatus.Undiscovered;
			return option;
		}

		/// <summary>
		/// The player takes its first available interaction for a frame, as its interaction state does
		/// when interact is pressed.
		/// </summary>
		public static void Interact(Player player)
		{
			Interactions.Interaction interaction = player.GetInteraction();
			interaction.Enter();
			interaction.Update();
			interaction.Exit();
		}

		/// <summary>A trigger box at <paramref name="position"/> with the script <typeparamref name="T"/>.</summary>
		public static T TriggerBox<T>(string name, Vector3 position, Vector3 size) where T : Component
		{
			return IntroCaveScene.TriggerVolume(null, name, position, size).AddComponent<T>();
		}
	}
}
