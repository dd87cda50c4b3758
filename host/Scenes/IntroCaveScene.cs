using UnityEngine;
using UnityEngine.SceneManagement;
using WellFired;

namespace Host
{
	/// <summary>
	/// "IntroCave": the first level, where a new game starts: its floor, the spawn point a new game
	/// places the player at, the exit to the overworld, the respawn height, the intro (its dialogue,
	/// then its sequence) and the tutorial, with the triggers that start its jump and transform parts
	/// on the way to the exit (level content is not written).
	/// </summary>
	public static class IntroCaveScene
	{
		public const string Name = "IntroCave";

		/// <summary>Where a new game places the player.</summary>
		public static readonly Vector3 SpawnPosition = new Vector3(4f, PlayerPrefab.StandingHeight, -6f);

		public static readonly Quaternion SpawnRotation = Quaternion.identity;

		/// <summary>The centre of the cave's exit, ahead of the spawn point (along +z).</summary>
		public static readonly Vector3 ExitPosition = new Vector3(4f, 6f, 4f);

		/// <summary>
		/// The centres of the tutorial's triggers starting its jump and transform parts, between the
		/// spawn point and the exit.
		/// </summary>
		private static readonly Vector3 JumpTutorialPosition = new Vector3(4f, 2f, -4f);
		private static readonly Vector3 TransformTutorialPosition = new Vector3(4f, 2f, -1f);

		/// <summary>The size of each of the tutorial's triggers, across the cave.</summary>
		private static readonly Vector3 TutorialTriggerSize = new Vector3(10f, 4f, 2f);

		/// <summary>The game seconds the intro's sequence lasts.</summary>
		private const float IntroSeconds = 3f;

		public static void Build(Scene scene)
		{
			GameObject root = new GameObject("IntroCave");
			Floor(root.transform, 0f, 200f);

			GameObject spawn = new GameObject("SceneSpawnPoint");
			spawn.transform.SetParent(root.transform, false);
			spawn.transform.position = SpawnPosition;
			spawn.transform.rotation = SpawnRotation;
			spawn.AddComponent<SceneSpawnPoint>();

			// The way out, ahead of the spawn point, as high as the cave (a bird flies out too): into
			// the overworld (start point 0).
			TriggerVolume(root.transform, "CaveExit", ExitPosition, new Vector3(8f, 12f, 2f)).AddComponent<SceneSwitcher>();
			Respawn(root.transform);

			BuildIntro(root.transform);
			InGameUi.BuildTutorial();
			TriggerVolume(root.transform, "JumpTutorial", JumpTutorialPosition, TutorialTriggerSize).AddComponent<TutorialTrigger>().part = Tutorial.TutorialPart.Jump;
			TriggerVolume(root.transform, "TransformTutorial", TransformTutorialPosition, TutorialTriggerSize).AddComponent<TutorialTrigger>().part = Tutorial.TutorialPart.Transform;
		}

		/// <summary>
		/// The intro: the mixer's fade in, the intro's dialogue, then its sequence, at whose end the
		/// intro cinematic starts the tutorial's first part.
		/// </summary>
		private static void BuildIntro(Transform parent)
		{
			GameObject intro = new GameObject("Intro");
			intro.transform.SetParent(parent, false);
			FadeMixerVolume fade = intro.AddComponent<FadeMixerVolume>();
			Fields.Set(fade, "parameterName", AudioContent.FadableVolume);
			Fields.Set(fade, "start", 0.0001f);
			Fields.Set(fade, "end", 1f);
			Fields.Set(fade, "Duration", 1f);

			GameObject sequence = new GameObject("IntroSequence");
			sequence.transform.SetParent(intro.transform, false);
			USSequencer sequencer = sequence.AddComponent<USSequencer>();
			sequencer.Duration = IntroSeconds;
			CinemaPlayer cinema = intro.AddComponent<CinemaPlayer>();
			Fields.Set(cinema, "sequence", sequencer);
			Fields.Set(cinema, "fadeIn", false);
			intro.AddComponent<IntroCinematic>();
			Intro introScript = intro.AddComponent<Intro>();
			Fields.Set(introScript, "dialogue", DialoguerDialogues.Intro);
			Fields.Set(introScript, "cinemaPlayer", cinema);
		}

		/// <summary>A trigger volume of <paramref name="size"/> around <paramref name="center"/>.</summary>
		public static GameObject TriggerVolume(Transform parent, string name, Vector3 center, Vector3 size)
		{
			GameObject trigger = new GameObject(name);
			trigger.transform.SetParent(parent, false);
			trigger.transform.position = center;
			BoxCollider volume = trigger.AddComponent<BoxCollider>();
			volume.size = size;
			volume.isTrigger = true;
			return trigger;
		}

		/// <summary>
		/// The height band the player is kept in: out of it (off the floor, falling), the player is
		/// respawned at the closest unlocked shrine.
		/// </summary>
		public static void Respawn(Transform parent)
		{
			GameObject respawn = new GameObject("RespawnHeight");
			respawn.transform.SetParent(parent, false);
			respawn.AddComponent<RespawnHeight>();
		}

		/// <summary>A solid floor under <paramref name="parent"/>, its top face at <paramref name="height"/>.</summary>
		public static GameObject Floor(Transform parent, float height, float size)
		{
			GameObject floor = new GameObject("Floor");
			floor.transform.SetParent(parent, false);
			floor.transform.position = new Vector3(0f, height - 0.5f, 0f);
			floor.AddComponent<BoxCollider>().size = new Vector3(size, 1f, size);
			return floor;
		}
	}
}
