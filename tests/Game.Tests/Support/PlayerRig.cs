using System.Collections.Generic;
using Host;
using Quests;
using UnityEngine;

namespace Game.Tests
{
	/// <summary>
	/// The player and the camera as their prefabs hold them, with the services their Start reads
	/// (as SysInit registers them). Each builder runs inside <see cref="Engine.Build"/>.
	/// </summary>
	public static partial class PlayerRig
	{
		/// <summary>This test's copy of the quest data (the defaults, fresh for each test).</summary>
		private static QuestData liveQuests;

		/// <summary>
		/// A fresh engine with the game's input sets rebuilt on it, the storage and setting services
		/// registered and the <see cref="Preload"/> built, as the boot leaves them.
		/// </summary>
		public static void Fresh(params string[] pooled)
		{
			StartRun.AsBooted();
			ObjectPoolData pool = Preload();
			var prefabs = new Dictionary<string, GameObject>();
			foreach (string name in pooled)
			{
				if (!prefabs.ContainsKey(name))
				{
					prefabs[name] = EngineHost.CreatePrefab(name);
				}

				pool.Add(prefabs[name]);
			}

			QuestContent.Register();
			bool loaded = false;
			QuestManager.LoadDefaultAsync().Done(d => loaded = true);
			ObjectPool objectPool = ObjectPool.Instance;
			Engine.RunUntil(() => objectPool.Populated && loaded, 1f, "object pool populated, quest data loaded");
			QuestManager.LoadDefaultAsync().Done(d => liveQuests = d);
		}

		/// <summary>
		/// What the preload holds for the player and its camera: the host's pool data (returned, for a
		/// test to pool more), the main mixer and Master Audio's groups, and the mixer manager.
		/// </summary>
		public static ObjectPoolData Preload()
		{
			PoolContent.Register();
			AudioContent.Register();
			Engine.Build(() => PreloadScene.BuildMixerManager());
			return Resources.Load<ObjectPoolData>(PoolContent.Path);
		}

		/// <summary>Makes sure this test's copy of the quest data holds the named quests, and sets their statuses.</summary>
		public static void Quests(params KeyValuePair<string, Quest.QuestStatus>[] quests)
		{
			foreach (KeyValuePair<string, Quest.QuestStatus> quest in quests)
			{
				if (!QuestManager.QuestExists(quest.Key))
				{
					liveQuests.QuestCollection.Add(quest.Key, new Quest(quest.Key));
				}

				QuestManager.SetQuest(quest.Key, quest.Value);
			}
		}

		/// <summary>The lantern claimed (its quest done) and raised with the lantern key.</summary>
		public static void RaiseLantern(global::Player player)
		{
			QuestManager.SetQuest("claimLantern", Quest.QuestStatus.Completed);
			Engine.Run(1.1f);
			EngineHost.PressKey(KeyCode.F);
			Engine.RunUntil(() => player.LanternWrapper.IsShowing && !player.LanternWrapper.IsTransitioning, 2f, "lantern raised");
		}

		/// <summary>
		/// The scenes every level load passes through (the loading screen and the game's bootstrap)
		/// and the teleporter's spawn data.
		/// </summary>
		public static TeleporterData Levels(params SpawnPoint[] respawns)
		{
			EngineHost.RegisterScene("loadingScreen", scene =>
			{
				GameObject screen = new GameObject("Loading screen");
				Engine.Set(screen.AddComponent<LoadingScreen>(), "canvasGroup", screen.AddComponent<CanvasGroup>());
			});
			EngineHost.RegisterScene("gameBootstrap", scene => { });
			TeleporterData data = ScriptableObject.CreateInstance<TeleporterData>();
			data.respawnPoints.AddRange(respawns);
			EngineHost.RegisterResource("Teleporter/TeleporterData", data);
			return data;
		}

		/// <summary>
		/// The host's player at the origin and its camera on square ground <paramref name="groundSize"/>
		/// wide, with <paramref name="more"/> built beside them; runs until the player stands.
		/// </summary>
		public static global::Player Standing(float groundSize, System.Action more, out CameraController camera)
		{
			global::Player player = null;
			CameraController built = null;
			Engine.Build(() =>
			{
				IntroCaveScene.Floor(null, 0f, groundSize);
				player = PlayerPrefab.BuildPlayer(new Vector3(0f, 0.85f, 0f));
				built = PlayerPrefab.BuildCamera(player.transform);
				if (more != null)
				{
					more();
				}
			});
			Engine.RunUntil(() => player.IsInState("Grounded") && player.IsGrounded(), 2f, "player grounded");
			camera = built;
			return player;
		}

		/// <summary>An interaction's serialized container holding <paramref name="value"/>.</summary>
		public static T Container<T>(object value) where T : new()
		{
			return Engine.Set(new T(), "ObjectField", value);
		}
	}
}
