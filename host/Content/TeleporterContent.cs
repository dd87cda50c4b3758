using UnityEngine;

namespace Host
{
	/// <summary>
	/// The teleporter's spawn data (Resources "Teleporter/TeleporterData"): the start points the
	/// level exits lead to, by index, and the overworld's shrines a continued game or a respawn
	/// places the player at (the closest one unlocked).
	/// </summary>
	public static class TeleporterContent
	{
		public const string Path = "Teleporter/TeleporterData";

		/// <summary>Start point 0: where the intro cave's exit leads.</summary>
		public static readonly SpawnPoint CaveExit = new SpawnPoint("introCaveExit", new Vector3(0f, PlayerPrefab.StandingHeight, -20f), Quaternion.Euler(0f, 90f, 0f), OverworldScene.Name);

		public static void Register()
		{
			TeleporterData data = ScriptableObject.CreateInstance<TeleporterData>();
			data.name = "TeleporterData";
			data.startPoints.Add(Copy(CaveExit));
			data.respawnPoints.Add(Shrine("oCenterShrine", new Vector3(0f, PlayerPrefab.StandingHeight, 0f), true));
			data.respawnPoints.Add(Shrine("oEastShrine", new Vector3(120f, PlayerPrefab.StandingHeight, 0f), true));
			data.respawnPoints.Add(Shrine("oNorthShrine", new Vector3(0f, PlayerPrefab.StandingHeight, 120f), false));
			EngineHost.RegisterResource(Path, data);
		}

		private static SpawnPoint Shrine(string identifier, Vector3 position, bool unlocked)
		{
			SpawnPoint point = new SpawnPoint(identifier, position, Quaternion.Euler(0f, 180f, 0f), OverworldScene.Name);
			point.Available = unlocked;
			return point;
		}

		private static SpawnPoint Copy(SpawnPoint point)
		{
			return new SpawnPoint(point.Identifier, point.Position, point.Rotation, point.Level);
		}
	}
}
