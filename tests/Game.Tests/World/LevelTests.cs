using Host;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests.Worlds
{
	/// <summary>Levels: loading through the teleporter, portals, respawning, shrines.</summary>
	public class WorldLevelTests
	{
		private global::Player player;
		private CameraController camera;

		/// <summary>
		/// Order matters: quest state and the setup's registrations exist before the player is
		/// built standing on a 400-unit floor, with `more` adding scene objects.
		/// </summary>
		private void Scene(System.Action setup, System.Action more = null)
		{
			PlayerRig.Fresh();
			PlayerRig.Quests();
			setup();
			player = PlayerRig.Standing(400f, more, out camera);
		}

		/// <summary>
		/// Registers a scene that is only a 400-unit floor with its top at groundHeight, so the
		/// teleport target decides where the player lands.
		/// </summary>
		private static void Level(string name, float groundHeight)
		{
			EngineHost.RegisterScene(name, scene => IntroCaveScene.Floor(null, groundHeight, 400f));
		}

		[Fact]
		public void WalkingThroughAPortalSwitchesScene()
		{
			Scene(() =>
			{
				// The spawn point is 3 units up; the player is expected to settle onto the cave
				// floor at height 0.8.
				PlayerRig.Levels().startPoints.Add(new SpawnPoint("caveMouth", new Vector3(-30f, 3f, 0f), Quaternion.identity, "cave"));
				Level("cave", 0f);
			}, () =>
			{
				// The portal sits 6 units ahead, so holding W walks the player straight into it.
				GameObject portal = IntroCaveScene.TriggerVolume(null, "Portal", new Vector3(0f, 1f, 6f), new Vector3(4f, 4f, 1f));
				portal.AddComponent<SceneSwitcher>();
			});

			EngineHost.HoldKey(KeyCode.W);
			Engine.RunUntil(() => Teleporter.Instance.IsTransitioning, 3f, "portal entered");
			EngineHost.ReleaseKey(KeyCode.W);
			// Input is taken away as soon as the transition starts, not only once loading begins.
			Assert.False(player.AllowInput);
			// All three must clear: the scene can finish loading while the loading screen or the
			// fade is still up.
			Engine.RunUntil(() => !Teleporter.Instance.IsLoading && !LoadingScreen.IsOnLoadingScreen && !ScreenFade.MainFadeIsFaded(), 10f, "level loaded");

			Assert.Equal("cave", SceneManager.GetActiveScene().name);
			// 0.8 is standing height above the cave floor, not the spawn point's 3.
			Assert.True(Vector3.Distance(player.transform.position, new Vector3(-30f, 0.8f, 0f)) < 0.1f, "at " + player.transform.position);
			Assert.True(player.AllowInput && player.enabled);
		}

		[Fact]
		public void FallingOffTheOverworldRespawnsAtTheNearestUnlockedShrine()
		{
			using (new StartRun())
			{
				SaveRun.ToMainMenu();
				SaveRun.ToOverworld();
				player = global::Player.Instance;
				var respawns = 0;
				// Counts respawn events so that a doubled respawn fails the test.
				Teleporter.Instance.OnRespawn += () => respawns++;

				// By the ground's north edge, stepping off it (left of the camera, which looks east):
				// the north shrine, still locked, is the nearest.
				player.Teleport(new Vector3(0f, 1f, 296f), global::Player.TeleportMode.Point);
				EngineHost.HoldKey(KeyCode.A);
				Engine.RunUntil(() => Respawner.IsRespawning, 40f, "fell off the ground and out of the height band");
				EngineHost.ReleaseKey(KeyCode.A);
				Engine.RunUntil(() => !Respawner.IsRespawning, 6f, "respawned");

				Assert.Equal(1, respawns);
				// The locked north shrine is nearer, yet the player comes back at the origin
				// shrine.
				Assert.True(Vector3.Distance(player.transform.position, new Vector3(0f, PlayerPrefab.StandingHeight, 0f)) < 0.1f, "at " + player.transform.position);
				Assert.True(player.IsInState("Grounded") && player.enabled && player.AllowInput);
				Assert.False(ScreenFade.MainFadeIsFaded());
				Assert.Empty(EngineHost.Exceptions);
			}
		}

		[Fact]
		public void TouchingAShrineUnlocksItAndAKillVolumeThenRespawnsThere()
		{
			// Starts locked, so only touching the shrine can make it a respawn target.
			var shrinePoint = new SpawnPoint("eastShrine", new Vector3(0f, 2f, 8f), Quaternion.identity, "overworld") { Available = false };
			var start = new SpawnPoint("start", new Vector3(-150f, 2f, 0f), Quaternion.identity, "overworld");
			Material glow = new Material((Shader)null);
			Scene(() => PlayerRig.Levels(shrinePoint, start), () =>
			{
				GameObject shrine = IntroCaveScene.TriggerVolume(null, "Shrine", new Vector3(0f, 1f, 8f), new Vector3(2f, 3f, 2f));
				shrine.AddComponent<MeshRenderer>().sharedMaterial = glow;
				RendererMaterial baseGlow = new RendererMaterial();
				Engine.Set(baseGlow, "renderer", shrine.GetComponent<MeshRenderer>());
				Engine.Set(baseGlow, "shared", true);
				Engine.Set(shrine.AddComponent<Shrine>(), "baseGlow", baseGlow);
				Engine.Set(shrine.GetComponent<Shrine>(), "respawnIdentifier", "eastShrine");

				// The chasm at z 20 is behind the shrine at z 8, so walking forward touches the
				// shrine first.
				IntroCaveScene.TriggerVolume(null, "Chasm", new Vector3(0f, 1f, 20f), new Vector3(10f, 4f, 2f)).AddComponent<RespawnTrigger>();
			});

			EngineHost.HoldKey(KeyCode.W);
			// The unlock has to happen before the fall, or the respawn would go to "start".
			Engine.RunUntil(() => Teleporter.Instance.RespawnPointIsUnlocked("eastShrine"), 3f, "shrine unlocked");
			Engine.RunUntil(() => Respawner.IsRespawning, 3f, "fell into the chasm");
			EngineHost.ReleaseKey(KeyCode.W);
			// The shrine writes its glow onto the shared material, which is why `glow` can be read
			// directly.
			Assert.True(glow.GetColor("_EmissionColor").r > 2f, "glow " + glow.GetColor("_EmissionColor"));
			Engine.RunUntil(() => !Respawner.IsRespawning, 6f, "respawned");

			Assert.True(Vector3.Distance(player.transform.position, new Vector3(0f, 0.8f, 8f)) < 0.1f, "at " + player.transform.position);
		}
	
		[Fact]
		public void ARespawnPointUnlocksOnceByItsNameInAnyCase()
		{
			PlayerRig.Fresh();
			// Registers only "EastShrine", in mixed case, to test case-insensitive lookup.
			PlayerRig.Levels(new SpawnPoint("EastShrine", Vector3.zero, Quaternion.identity, "overworld") { Available = false });
			Teleporter teleporter = Teleporter.Instance;

			Assert.False(teleporter.RespawnPointIsUnlocked("eastshrine"));
			// Returns true only when the unlock changes state.
			Assert.True(teleporter.UnlockRespawnPoint("eastshrine"));
			Assert.False(teleporter.UnlockRespawnPoint("EastShrine"), "already unlocked");
			Assert.False(teleporter.UnlockRespawnPoint("westShrine"), "no such point");
			Assert.True(teleporter.RespawnPointIsUnlocked("EASTSHRINE"));
		}
	}
}
