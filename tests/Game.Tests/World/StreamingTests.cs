using Host;
using System.Collections.Generic;
using MovementEffects;
using Quests;
using SmartLocalization;
using TMPro;
using UnityEngine;
using WelviDex.Storage;
using Xunit;

namespace Game.Tests.Worlds
{
	/// <summary>The world around the player: pieces and foliage streaming in and out, areas discovered.</summary>
	public class WorldStreamingTests
	{
		private global::Player player;

		/// <summary>
		/// The pooled names are passed on so pooled objects can be created. The floor is 600 units
		/// long.
		/// </summary>
		private void Scene(System.Action more, params string[] pooled)
		{
			PlayerRig.Fresh(pooled);
			player = PlayerRig.Standing(600f, more, out _);
		}

		private void MoveTo(float x)
		{
			player.Teleport(new Vector3(x, 0.85f, 0f), global::Player.TeleportMode.Point);
		}

		[Fact]
		public void WorldPiecesActivateAndInactivateAroundThePlayer()
		{
			GameObject lamp = null;
			Trigger gate = null;
			WorldPiece piece = null;
			PlayerRig.Fresh();
			// With "ruinsOpened" complete, the gate becomes unavailable once the piece is active.
			// While the piece is put away, the gate still reads available.
			PlayerRig.Quests(new KeyValuePair<string, Quest.QuestStatus>("ruinsOpened", Quest.QuestStatus.Completed));
			EngineHost.RegisterScene("SECTR_ruins", scene =>
			{
				GameObject ruins = new GameObject("Ruins");
				GameObject pillar = new GameObject("Pillar");
				pillar.transform.SetParent(ruins.transform, false);
				lamp = new GameObject("Lamp");
				lamp.transform.SetParent(pillar.transform, false);
				gate = IntroCaveScene.TriggerVolume(null, "Gate", new Vector3(250f, 1f, 0f), Vector3.one * 2f).AddComponent<Trigger>();
				gate.transform.SetParent(ruins.transform, false);
				WorldTriggerQuestDisabler disabler = ruins.AddComponent<WorldTriggerQuestDisabler>();
				Engine.Set(disabler, "trigger", gate);
				Engine.Set(disabler, "questReference", new QuestReference { Mode = QuestReference.QuestMode.QuestAction, QuestName = "ruinsOpened" });
			});
			Engine.Build(() =>
			{
				IntroCaveScene.Floor(null, 0f, 600f);
				player = PlayerPrefab.BuildPlayer(new Vector3(0f, 0.85f, 0f));
				PlayerPrefab.BuildCamera(player.transform);
				piece = new GameObject("Ruins piece").AddComponent<WorldPiece>();
				Engine.Set(piece, "bounds", new Bounds(new Vector3(250f, 0f, 0f), Vector3.one * 40f));
				Engine.Set(piece, "scenePath", "SECTR_ruins");
			});
			// Loads every piece and then leaves it inactive, so the test starts with the ruins
			// parked.
			Timing.RunCoroutine(WorldPiece.LoadAndSettleAll());
			Engine.RunUntil(() => piece.IsLoaded && piece.IsInactivated, 3f, "piece loaded and put away");
			Assert.False(lamp.activeInHierarchy);
			Assert.Equal(InteractableTrigger.TriggerAvailability.Available, gate.Availability);

			// The player's loader reaches 100 units each way, and lets go only past 120.
			MoveTo(140f);
			Engine.RunUntil(() => piece.IsActivated, 1f, "piece activated");
			Assert.True(lamp.activeInHierarchy);
			Assert.Equal(InteractableTrigger.TriggerAvailability.Unavailable, gate.Availability);

			// From x 120 the bounds' near edge at 230 is 110 away, inside the 120 release
			// distance.
			MoveTo(120f);
			Engine.Run(0.5f);
			Assert.True(piece.IsActivated, "still inside the unload bounds");
			// From x -40 the near edge is 270 away, past 120, so the piece is let go.
			MoveTo(-40f);
			Engine.RunUntil(() => piece.IsInactivated, 2f, "piece inactivated");
			// The lamp itself is switched off, not only hidden through its parents.
			Assert.False(lamp.activeSelf);
		}

		[Fact]
		public void FoliageSpawnsAndDespawnsAroundThePlayer()
		{
			Scene(() =>
			{
				FoliageQuadTreeInformation data = ScriptableObject.CreateInstance<FoliageQuadTreeInformation>();
				data.foliages = new List<FoliageObject>
				{
					new FoliageObject("pine", new Bounds(new Vector3(20f, 0f, 20f), Vector3.one * 4f), Quaternion.identity, Vector3.one),
					new FoliageObject("pine", new Bounds(new Vector3(220f, 0f, 220f), Vector3.one * 4f), Quaternion.identity, Vector3.one * 2f)
				};
				FoliageQuadTree tree = new GameObject("Foliage").AddComponent<FoliageQuadTree>();
				Engine.Set(tree, "dataFile", data);
				Engine.Set(tree, "size", new Vector2(512f, 512f));
				Engine.Set(tree, "maxLevels", 5);
				// One object per node splits the 512-unit tree until each pine sits in its own
				// cell.
				Engine.Set(tree, "maxObjects", 1);
			}, "pine", "pine");

			// Only the pine at (20, 20) is near the start. The one at (220, 220) stays unspawned.
			Engine.RunUntil(() => Pines().Count == 1, 2f, "near pine spawned");
			Assert.Equal(new Vector3(20f, 0f, 20f), Pines()[0].transform.position);

			player.Teleport(new Vector3(220f, 0.85f, 220f), global::Player.TeleportMode.Point);
			// A count of one at x 220 means the near pine has been despawned, not just joined by
			// the far one.
			Engine.RunUntil(() => Pines().Count == 1 && Pines()[0].transform.position.x == 220f, 2f, "far pine spawned, near one gone");
			Assert.Equal(Vector3.one * 2f, Pines()[0].transform.localScale);
		}

		/// <summary>
		/// Only active objects count, so despawned pine instances that remain inactive are left
		/// out.
		/// </summary>
		private static List<GameObject> Pines()
		{
			var pines = new List<GameObject>();
			foreach (GameObject o in Object.FindObjectsOfType<GameObject>())
			{
				if (o.name == "pine" && o.activeInHierarchy)
				{
					pines.Add(o);
				}
			}

			return pines;
		}

		[Fact]
		public void EnteringAnAreaDiscoversItAndItStaysDiscoveredAfterSaveAndLoad()
		{
			Area forest = Area.Create("forestOfWinds", false);
			TextMeshProUGUI banner = null;
			Scene(() =>
			{
				SmartLocalizationHost.RegisterLanguage(new SmartCultureInfo { languageCode = "en", englishName = "English" },
					new Dictionary<string, string> { { "forestOfWinds", "Forest of Winds" }, { "discovered", "Discovered" }, { "map", "Map updated" } });
				Engine.Set(new GameObject("World data").AddComponent<ResetWorldData>(), "areas", new[] { forest });
				Engine.Set(IntroCaveScene.TriggerVolume(null, "Forest", new Vector3(0f, 1f, 10f), new Vector3(10f, 4f, 4f)).AddComponent<AreaRepresentation>(), "area", forest);
				GameObject hud = new GameObject("Area banner");
				AreaText text = hud.AddComponent<AreaText>();
				// The banner starts empty, so its later text can only come from AreaText.
				banner = Text(hud, "Area", "");
				Engine.Set(text, "areaText", banner);
				Engine.Set(text, "discoveredText", Text(hud, "Discovered", "discovered"));
				Engine.Set(text, "mapText", Text(hud, "Map", "map"));
			});
			// These are set up after the scene is built and before the player moves.
			PlayerRig.Quests();
			World.Initialize();
			PlatformSystemFactory.Create().Initialize();
			IStorage storage = ServiceLocator.Resolve<IStorage>();
			storage.Initialize();
			Assert.False(World.IsUnlocked(forest));

			EngineHost.HoldKey(KeyCode.W);
			Engine.RunUntil(() => World.IsUnlocked(forest), 3f, "area discovered");
			EngineHost.ReleaseKey(KeyCode.W);
			Assert.Equal("Forest of Winds", banner.text);
			bool saved = false;
			// Saving is asynchronous. The test waits for its callback before resetting.
			storage.Save().Done(() => saved = true);
			Engine.RunUntil(() => saved, 1f, "saved");

			// Clears discovery in memory, so only the load can bring it back.
			World.Reset(new[] { forest });
			Assert.False(World.IsUnlocked(forest));
			bool loaded = false;
			storage.Load().Done(s => loaded = true);
			Engine.RunUntil(() => loaded, 1f, "loaded");
			Assert.True(World.IsUnlocked(forest));
		}

		private static TextMeshProUGUI Text(GameObject parent, string name, string text)
		{
			GameObject o = new GameObject(name);
			o.transform.SetParent(parent.transform, false);
			TextMeshProUGUI label = o.AddComponent<TextMeshProUGUI>();
			label.text = text;
			return label;
		}
	}
}
