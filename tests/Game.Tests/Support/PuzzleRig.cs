using System.Collections.Generic;
using System.Linq;
using Quests;
using UnityEngine;
using Host;

namespace Game.Tests
{
	/// <summary>Puzzles as their scenes hold them: the puzzle with its objectives, and the sliders the player works.</summary>
	public static class PuzzleRig
	{
		/// <summary>A puzzle of type <typeparamref name="T"/> over the objectives, setting <paramref name="quest"/> completed when solved.</summary>
		public static T Puzzle<T>(string quest, params Object[] objectives) where T : Puzzle
		{
			T puzzle = new GameObject(typeof(T).Name).AddComponent<T>();
			Engine.Set(puzzle, "objectives", objectives.Select(o => PlayerRig.Container<IPuzzleObjectiveContainer>(o)).ToArray());
			Engine.Set(puzzle, "questReference", new QuestReference { Mode = QuestReference.QuestMode.QuestAction, QuestName = quest });
			return puzzle;
		}

		/// <summary>The player's quests for a puzzle, undiscovered.</summary>
		public static void Quests(params string[] names)
		{
			PlayerRig.Quests(names.Select(n => new KeyValuePair<string, Quest.QuestStatus>(n, Quest.QuestStatus.Undiscovered)).ToArray());
		}

		/// <summary>A slider of type <typeparamref name="T"/> the player works standing at <paramref name="at"/>.</summary>
		public static T Slider<T>(Vector3 at, Puzzle connected = null) where T : BaseSlider
		{
			GameObject volume = IntroCaveScene.TriggerVolume(null, typeof(T).Name, at, new Vector3(3f, 3f, 3f));
			GameObject stand = new GameObject("Player position");
			stand.transform.SetParent(volume.transform, false);
			T slider = volume.AddComponent<T>();
			Engine.Set(slider, "playerPosition", stand.transform);
			Engine.Set(slider, "cameraLocation", new CameraLocation(at + new Vector3(0f, 4f, -6f), Vector3.forward));
			Engine.Set(slider, "connectedPuzzle", connected);
			return slider;
		}

		/// <summary>With the lantern raised, takes hold of the slider in reach and waits until it answers input.</summary>
		public static void TakeSlider(global::Player player)
		{
			if (!player.LanternWrapper.IsShowing)
			{
				PlayerRig.RaiseLantern(player);
			}

			EngineHost.PressKey(KeyCode.E);
			Engine.RunUntil(() => !player.MovementAllowed, 1f, "slider taken");
			Engine.Run(0.5f);
		}

		/// <summary>Pushes the slider one step with a key, then waits <paramref name="seconds"/>.</summary>
		public static void Push(KeyCode key, float seconds)
		{
			EngineHost.PressKey(key);
			Engine.Run(seconds);
		}
	}
}
