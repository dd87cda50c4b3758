using System.Collections.Generic;
using Quests;
using RootMotion.FinalIK;
using UnityEngine;
using WelviDex.SettingStorage;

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
		/// A fresh engine with the game's input sets rebuilt on it and the storage and setting
		/// services registered, as the boot leaves them.
		/// </summary>
		public static void Fresh(params string[] pooled)
		{
			StartRun.AsBooted();

			ObjectPoolData pool = ScriptableObject.CreateInstance<ObjectPoolData>();
			foreach (string effect in new[] { "playerTransformTrails", "playerLandingTrails" })
			{
				pool.Add(EngineHost.CreatePrefab(effect));
			}

			foreach (string effect in new[] { "playerTransformParticles", "playerLandingParticles" })
			{
				GameObject prefab = EngineHost.CreatePrefab(effect);
				prefab.AddComponent<FollowObject>();
				pool.Add(prefab);
			}

			var prefabs = new Dictionary<string, GameObject>();
			foreach (string name in pooled)
			{
				if (!prefabs.ContainsKey(name))
				{
					prefabs[name] = EngineHost.CreatePrefab(name);
				}

				pool.Add(prefabs[name]);
			}

			EngineHost.RegisterResource("ObjectPool/ObjectPool", pool);
			EngineHost.RegisterResource("Quests/QuestData", QuestData.Create());
			bool loaded = false;
			QuestManager.LoadDefaultAsync().Done(d => loaded = true);
			ObjectPool objectPool = ObjectPool.Instance;
			Engine.RunUntil(() => objectPool.Populated && loaded, 1f, "object pool populated, quest data loaded");
			QuestManager.LoadDefaultAsync().Done(d => liveQuests = d);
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

		/// <summary>The lantern claimed (its quests set) and raised with the lantern key.</summary>
		public static void RaiseLantern(global::Player player)
		{
			Quests(
				new KeyValuePair<string, Quest.QuestStatus>("claimLantern", Quest.QuestStatus.Completed),
				new KeyValuePair<string, Quest.QuestStatus>("vMeetKarah", Quest.QuestStatus.Undiscovered));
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

		/// <summary>Ground: a solid box whose top face is at <paramref name="top"/>.</summary>
		public static GameObject Ground(Vector3 top, Vector3 size)
		{
			GameObject ground = new GameObject("Ground");
			ground.transform.position = top - new Vector3(0f, size.y * 0.5f, 0f);
			ground.AddComponent<BoxCollider>().size = size;
			return ground;
		}

		/// <summary>An interaction's serialized container holding <paramref name="value"/>.</summary>
		public static T Container<T>(object value) where T : new()
		{
			return Engine.Set(new T(), "ObjectField", value);
		}

		/// <summary>A trigger box around <paramref name="center"/>.</summary>
		public static GameObject TriggerBox(string name, Vector3 center, Vector3 size)
		{
			GameObject volume = new GameObject(name);
			volume.transform.position = center;
			BoxCollider box = volume.AddComponent<BoxCollider>();
			box.size = size;
			box.isTrigger = true;
			return volume;
		}

		/// <summary>The player prefab ("_Player") standing with its centre at <paramref name="position"/>.</summary>
		public static global::Player Player(Vector3 position)
		{
			GameObject root = new GameObject("_Player");
			root.tag = "Player";
			// Ignore Raycast: the player's own casts (surface, landing, lantern, camera) leave it out.
			root.layer = 2;
			root.transform.position = position;
			CharacterController controller = root.AddComponent<CharacterController>();
			controller.height = global::Player.HUMAN_CONTROLLER_HEIGHT;
			controller.radius = 0.3f;

			PlayerStateSettings human = Form(root, "Human");
			PlayerStateSettings bird = Form(root, "Bird");

			GameObject lanternObject = new GameObject("Lantern");
			lanternObject.transform.SetParent(root.transform, false);
			Lantern lantern = lanternObject.AddComponent<Lantern>();
			Engine.Set(lantern, "animatorReference", lanternObject.AddComponent<Animator>());
			global::Player.LanternContainer lanternWrapper = new global::Player.LanternContainer();
			Engine.Set(lanternWrapper, "lantern", lantern);
			Engine.Set(lanternWrapper, "equip", Engine.AnimatorTrigger(human.AnimatorReference, "equipLantern"));
			Engine.Set(lanternWrapper, "unequip", Engine.AnimatorTrigger(human.AnimatorReference, "unequipLantern"));

			GameObject hand = new GameObject("Lantern IK target");
			hand.transform.SetParent(root.transform, false);
			FullBodyBipedIK ik = root.AddComponent<FullBodyBipedIK>();
			ik.solver.rightHandEffector.target = hand.transform;
			IKContainer ikContainer = new IKContainer { Ik = ik, Grounder = root.AddComponent<GrounderFBBIK>() };

			global::Player player = root.AddComponent<global::Player>();
			Engine.Set(player, "humanFormSet", human);
			Engine.Set(player, "birdFormSet", bird);
			Engine.Set(player, "lanternWrapper", lanternWrapper);
			Engine.Set(player, "ikContainer", ikContainer);
			Engine.Set(player, "aimIK", root.AddComponent<AimIK>());
			Engine.Set(player, "slidingAudioSource", root.AddComponent<AudioSource>());
			Engine.Set(player, "invertY", Setting(new GameSettingBoolValue(), GameSettingKey.InvertY));
			Engine.Set(player, "distanceTraveledStat", root.AddComponent<NumberStat>());
			Engine.Set(player, "longestFlightStat", root.AddComponent<NumberStat>());
			Engine.Set(player, "windTunnelsUsedStat", root.AddComponent<IntegerStat>());
			Engine.Set(player, "movementAllowed", true);
			Engine.Set(player, "changeStateAllowed", true);
			Engine.Set(player, "jumpingAllowed", true);
			CharacterKnockbackMotor knockback = new CharacterKnockbackMotor();
			Engine.Set(knockback, "forceFalloff", AnimationCurve.Linear(0f, 1f, 1f, 0f));
			Engine.Set(knockback, "maxKnockbackLength", 1f);
			Engine.Set(player, "knockback", knockback);
			human.ModelReference.AddComponent<FootSteps>();
			return player;
		}

		/// <summary>The camera prefab ("_Main Camera") looking at <paramref name="target"/>.</summary>
		public static CameraController Camera(Transform target)
		{
			GameObject cameraObject = new GameObject("_Main Camera");
			cameraObject.tag = "MainCamera";
			UnityEngine.Camera camera = cameraObject.AddComponent<UnityEngine.Camera>();
			camera.fieldOfView = 60f;
			CameraController controller = cameraObject.AddComponent<CameraController>();
			Engine.Set(controller, "lookAtTarget", new DynamicPoint(target));

			CameraOffset offset = new CameraOffset();
			Engine.Set(offset, "direction", new Vector3(0f, 0.3f, -1f));
			Engine.Set(offset, "length", 5f);
			Engine.Set(controller, "offset", offset);

			InputSettings input = new InputSettings();
			Engine.Set(input, "controllerHorizontal", Mapping());
			Engine.Set(input, "controllerVertical", Mapping());
			Engine.Set(input, "mouseHorizontal", 1f);
			Engine.Set(input, "mouseVertical", 1f);
			Engine.Set(input, "rotationSpeed", 30f);
			Engine.Set(input, "invertX", Setting(new GameSettingBoolValue(), GameSettingKey.InvertX));
			Engine.Set(input, "invertY", Setting(new GameSettingBoolValue(), GameSettingKey.InvertY));
			Engine.Set(controller, "inputSettings", input);

			GroundSettings ground = new GroundSettings();
			Engine.Set(ground, "fov", 60f);
			Engine.Set(ground, "offsetLength", 5f);
			Engine.Set(ground, "anchorDampening", 10f);
			Engine.Set(ground, "horizontalMultiplier", Setting(new GameSettingFloatValue(3f), GameSettingKey.GroundHoriSense));
			Engine.Set(ground, "verticalMultiplier", Setting(new GameSettingFloatValue(3f), GameSettingKey.GroundVertSense));
			Engine.Set(controller, "groundSettings", ground);

			AirSettings air = new AirSettings();
			Engine.Set(air, "minFov", 60f);
			Engine.Set(air, "maxFov", 80f);
			Engine.Set(air, "horizontalDampening", 5f);
			Engine.Set(air, "verticalDampening", 5f);
			Engine.Set(air, "horizontalMultiplier", Setting(new GameSettingFloatValue(3f), GameSettingKey.AirHoriSense));
			Engine.Set(air, "verticalMultiplier", Setting(new GameSettingFloatValue(3f), GameSettingKey.AirVertSense));
			Engine.Set(air, "zTilt", Setting(new GameSettingBoolValue(), GameSettingKey.ZTilt));
			Engine.Set(controller, "airSettings", air);
			return controller;
		}

		private static PlayerStateSettings Form(GameObject root, string name)
		{
			GameObject model = new GameObject(name);
			model.transform.SetParent(root.transform, false);
			Animator animator = model.AddComponent<Animator>();
			SkinnedMeshRenderer body = model.AddComponent<SkinnedMeshRenderer>();
			body.sharedMaterial = new Material(Shader.Find("Standard"));
			RendererMaterial bodyMaterial = new RendererMaterial();
			Engine.Set(bodyMaterial, "renderer", body);
			PlayerStateSettings form = new PlayerStateSettings { ModelReference = model, AnimatorReference = animator };
			Engine.Set(form, "bodyMaterial", bodyMaterial);
			Engine.Set(form, "characteristics", new PlayerCharacteristics());
			return form;
		}

		private static CameraInputMapping Mapping()
		{
			CameraInputMapping mapping = new CameraInputMapping();
			Engine.Set(mapping, "curve", AnimationCurve.Linear(-1f, -1f, 1f, 1f));
			return mapping;
		}

		private static T Setting<T>(T value, GameSettingKey key)
		{
			Engine.Set(value, "section", GameSettingSection.Gameplay);
			Engine.Set(value, "key", key);
			return value;
		}
	}
}
