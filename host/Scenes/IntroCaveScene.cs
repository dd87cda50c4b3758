using UnityEngine;
using UnityEngine.SceneManagement;

namespace Host
{
	/// <summary>
	/// "IntroCave": the first level, where a new game starts: its floor, the spawn point a new game
	/// places the player at, the exit to the overworld and the respawn height (level content is not
	/// written).
	/// </summary>
	public static class IntroCaveScene
	{
		public const string Name = "IntroCave";

		/// <summary>Where a new game places the player.</summary>
		public static readonly Vector3 SpawnPosition = new Vector3(4f, PlayerPrefab.StandingHeight, -6f);

		public static readonly Quaternion SpawnRotation = Quaternion.identity;

		/// <summary>The centre of the cave's exit, ahead of the spawn point (along +z).</summary>
		public static readonly Vector3 ExitPosition = new Vector3(4f, 2f, 4f);

		public static void Build(Scene scene)
		{
			GameObject root = new GameObject("IntroCave");
			Floor(root.transform, 0f, 200f);

			GameObject spawn = new GameObject("SceneSpawnPoint");
			spawn.transform.SetParent(root.transform, false);
			spawn.transform.position = SpawnPosition;
			spawn.transform.rotation = SpawnRotation;
			spawn.AddComponent<SceneSpawnPoint>();

			// The way out, ahead of the spawn point: into the overworld (start point 0).
			GameObject exit = new GameObject("CaveExit");
			exit.transform.SetParent(root.transform, false);
			exit.transform.position = ExitPosition;
			BoxCollider exitVolume = exit.AddComponent<BoxCollider>();
			exitVolume.size = new Vector3(8f, 4f, 2f);
			exitVolume.isTrigger = true;
			exit.AddComponent<SceneSwitcher>();
			Respawn(root.transform);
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
