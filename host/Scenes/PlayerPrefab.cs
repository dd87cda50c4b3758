using RootMotion.FinalIK;
using UnityEngine;
using WelviDex.SettingStorage;

namespace Host
{
	/// <summary>
	/// The player ("_Player": the character controller, the human and bird forms, the lantern with its lights, the
	/// IK rig, the stats and the settings the player reads, its feet and steps, the water trigger and
	/// the loaders of the world's pieces and foliage) and the camera ("_Main Camera": the camera
	/// controller with its offset, input, ground and air settings, looking at the player, the sky's
	/// fog and the clouds' effect with its sun), as
	/// the game's scenes hold them: the values the code reads, nothing drawn.
	/// </summary>
	public static class PlayerPrefab
	{
		/// <summary>
		/// How high above the ground the player's centre is placed: half its height and a little
		/// more, so that it settles onto the ground.
		/// </summary>
		public const float StandingHeight = Player.HUMAN_CONTROLLER_HEIGHT * 0.5f + 0.05f;

		/// <summary>
		/// The layer a level's clouds are on (a user layer: the code names none). The camera's cloud
		/// effect looks for that layer only, so that no other collider above the camera counts as a
		/// cloud.
		/// </summary>
		public const int CloudLayer = 8;

		/// <summary>The player, its centre at <paramref name="position"/>.</summary>
		public static Player BuildPlayer(Vector3 position)
		{
			GameObject root = new GameObject("_Player");
			root.tag = "Player";
			// Ignore Raycast: the player's own casts (surface, landing, lantern, camera) leave it out.
			root.layer = 2;
			root.transform.position = position;
			CharacterController controller = root.AddComponent<CharacterController>();
			controller.height = Player.HUMAN_CONTROLLER_HEIGHT;
			controller.radius = 0.3f;

			PlayerStateSettings human = Form(root, "Human");
			PlayerStateSettings bird = Form(root, "Bird");

			GameObject lanternObject = new GameObject("Lantern");
			lanternObject.transform.SetParent(root.transform, false);
			Lantern lantern = lanternObject.AddComponent<Lantern>();
			Fields.Set(lantern, "animatorReference", lanternObject.AddComponent<Animator>());
			Fields.Set(lantern, "mainLight", lanternObject.AddComponent<Light>());
			GameObject playerLight = new GameObject("Player Light");
			playerLight.transform.SetParent(lanternObject.transform, false);
			Fields.Set(lantern, "playerLight", playerLight.AddComponent<Light>());
			Player.LanternContainer lanternWrapper = new Player.LanternContainer();
			Fields.Set(lanternWrapper, "lantern", lantern);
			Fields.Set(lanternWrapper, "equip", MenuParts.Trigger(human.AnimatorReference, "equipLantern"));
			Fields.Set(lanternWrapper, "unequip", MenuParts.Trigger(human.AnimatorReference, "unequipLantern"));

			GameObject hand = new GameObject("Lantern IK target");
			hand.transform.SetParent(root.transform, false);
			FullBodyBipedIK ik = root.AddComponent<FullBodyBipedIK>();
			ik.solver.rightHandEffector.target = hand.transform;
			IKContainer ikContainer = new IKContainer { Ik = ik, Grounder = root.AddComponent<GrounderFBBIK>() };

			Player player = root.AddComponent<Player>();
			Fields.Set(player, "humanFormSet", human);
			Fields.Set(player, "birdFormSet", bird);
			Fields.Set(player, "lanternWrapper", lanternWrapper);
			Fields.Set(player, "ikContainer", ikContainer);
			Fields.Set(player, "aimIK", root.AddComponent<AimIK>());
			Fields.Set(player, "slidingAudioSource", root.AddComponent<AudioSource>());
			Fields.Set(player, "invertY", Setting(new GameSettingBoolValue(), GameSettingKey.InvertY));
			Fields.Set(player, "distanceTraveledStat", root.AddComponent<NumberStat>());
			Fields.Set(player, "longestFlightStat", root.AddComponent<NumberStat>());
			Fields.Set(player, "windTunnelsUsedStat", root.AddComponent<IntegerStat>());
			Fields.Set(player, "movementAllowed", true);
			Fields.Set(player, "changeStateAllowed", true);
			Fields.Set(player, "jumpingAllowed", true);
			CharacterKnockbackMotor knockback = new CharacterKnockbackMotor();
			Fields.Set(knockback, "forceFalloff", AnimationCurve.Linear(0f, 1f, 1f, 0f));
			Fields.Set(knockback, "maxKnockbackLength", 1f);
			Fields.Set(player, "knockback", knockback);
			Steps(human.ModelReference);
			Water(root);
			// The world's pieces and its foliage stream in around the player.
			WorldPieceLoader pieceLoader = root.AddComponent<WorldPieceLoader>();
			Fields.Set(pieceLoader, "size", Vector3.one * 200f);
			Fields.Set(pieceLoader, "unloadPadding", 0.2f);
			Fields.Set(root.AddComponent<FoliageQuadTreeProximityLoader>(), "size", 100f);
			return player;
		}

		/// <summary>The camera, looking at <paramref name="target"/>.</summary>
		public static CameraController BuildCamera(Transform target)
		{
			GameObject cameraObject = new GameObject("_Main Camera");
			cameraObject.tag = "MainCamera";
			Camera camera = cameraObject.AddComponent<Camera>();
			camera.fieldOfView = 60f;
			CameraController controller = cameraObject.AddComponent<CameraController>();
			Fields.Set(controller, "lookAtTarget", new DynamicPoint(target));

			CameraOffset offset = new CameraOffset();
			Fields.Set(offset, "direction", new Vector3(0f, 0.3f, -1f));
			Fields.Set(offset, "length", 5f);
			Fields.Set(controller, "offset", offset);

			InputSettings input = new InputSettings();
			Fields.Set(input, "controllerHorizontal", Mapping());
			Fields.Set(input, "controllerVertical", Mapping());
			Fields.Set(input, "mouseHorizontal", 1f);
			Fields.Set(input, "mouseVertical", 1f);
			Fields.Set(input, "rotationSpeed", 30f);
			Fields.Set(input, "invertX", Setting(new GameSettingBoolValue(), GameSettingKey.InvertX));
			Fields.Set(input, "invertY", Setting(new GameSettingBoolValue(), GameSettingKey.InvertY));
			Fields.Set(controller, "inputSettings", input);

			GroundSettings ground = new GroundSettings();
			Fields.Set(ground, "fov", 60f);
			Fields.Set(ground, "offsetLength", 5f);
			Fields.Set(ground, "anchorDampening", 10f);
			Fields.Set(ground, "horizontalMultiplier", Setting(new GameSettingFloatValue(3f), GameSettingKey.GroundHoriSense));
			Fields.Set(ground, "verticalMultiplier", Setting(new GameSettingFloatValue(3f), GameSettingKey.GroundVertSense));
			Fields.Set(controller, "groundSettings", ground);

			AirSettings air = new AirSettings();
			Fields.Set(air, "minFov", 60f);
			Fields.Set(air, "maxFov", 80f);
			Fields.Set(air, "horizontalDampening", 5f);
			Fields.Set(air, "verticalDampening", 5f);
			Fields.Set(air, "horizontalMultiplier", Setting(new GameSettingFloatValue(3f), GameSettingKey.AirHoriSense));
			Fields.Set(air, "verticalMultiplier", Setting(new GameSettingFloatValue(3f), GameSettingKey.AirVertSense));
			Fields.Set(air, "zTilt", Setting(new GameSettingBoolValue(), GameSettingKey.ZTilt));
			Fields.Set(controller, "airSettings", air);

			// The sky and fog (a flat ambient light unless a level overrides it) and the clouds'
			// screen effect, with its sun.
			TextureMappedFogSetting fog = ScriptableObject.CreateInstance<TextureMappedFogSetting>();
			Fields.Set(fog, "ambientLightMode", TextureMappedFog.AmbientLightMode.Flat);
			Fields.Set(fog, "flatColor", Color.grey);
			Fields.Set(cameraObject.AddComponent<TextureMappedFog>(), "defaultSetting", fog);
			GameObject sun = new GameObject("Sun");
			sun.transform.SetParent(cameraObject.transform, false);
			Light sunLight = sun.AddComponent<Light>();
			sunLight.type = LightType.Directional;
			CloudFX clouds = cameraObject.AddComponent<CloudFX>();
			clouds.mainLight = sunLight;
			Fields.Set(clouds, "mask", (LayerMask)(1 << CloudLayer));
			return controller;
		}

		/// <summary>
		/// The human model's steps: its feet (at the bottom of the controller) and the dust each
		/// step and landing raises, blank and pooled under its name.
		/// </summary>
		private static void Steps(GameObject model)
		{
			FootSteps steps = model.AddComponent<FootSteps>();
			steps.leftFoot = Foot(model.transform, "LeftFoot", -0.1f);
			steps.rightFoot = Foot(model.transform, "RightFoot", 0.1f);
			foreach (string effect in PoolContent.StepEffects)
			{
				Fields.Set(steps, effect, EngineHost.CreatePrefab(effect));
			}
		}

		private static Transform Foot(Transform model, string name, float x)
		{
			Transform foot = new GameObject(name).transform;
			foot.SetParent(model, false);
			foot.localPosition = new Vector3(x, -Player.HUMAN_CONTROLLER_HEIGHT * 0.5f, 0f);
			return foot;
		}

		/// <summary>
		/// The water trigger (what the steps ask whether the player wades): its wading, splash, jump,
		/// foam and flight particles (blank) and the sound of flying close to the water.
		/// </summary>
		private static void Water(GameObject root)
		{
			WaterTrigger water = root.AddComponent<WaterTrigger>();
			foreach (string effect in new[] { "playerWaterParticles", "playerSplashParticles", "playerJumpParticles", "playerFoamParticles", "playerFlightParticles" })
			{
				GameObject particles = EngineHost.CreatePrefab(effect);
				particles.AddComponent<ParticleSystem>();
				Fields.Set(water, effect, particles);
			}

			Fields.Set(water, "flyCloseToWaterSounds", root.AddComponent<AudioSource>());
		}

		/// <summary>A form of the player: its model with an animator and a body renderer.</summary>
		private static PlayerStateSettings Form(GameObject root, string name)
		{
			GameObject model = new GameObject(name);
			model.transform.SetParent(root.transform, false);
			Animator animator = model.AddComponent<Animator>();
			SkinnedMeshRenderer body = model.AddComponent<SkinnedMeshRenderer>();
			body.sharedMaterial = new Material((Shader)null);
			RendererMaterial bodyMaterial = new RendererMaterial();
			Fields.Set(bodyMaterial, "renderer", body);
			PlayerStateSettings form = new PlayerStateSettings { ModelReference = model, AnimatorReference = animator };
			Fields.Set(form, "bodyMaterial", bodyMaterial);
			Fields.Set(form, "characteristics", new PlayerCharacteristics());
			return form;
		}

		private static CameraInputMapping Mapping()
		{
			CameraInputMapping mapping = new CameraInputMapping();
			Fields.Set(mapping, "curve", AnimationCurve.Linear(-1f, -1f, 1f, 1f));
			return mapping;
		}

		private static T Setting<T>(T value, GameSettingKey key)
		{
			Fields.Set(value, "section", GameSettingSection.Gameplay);
			Fields.Set(value, "key", key);
			return value;
		}
	}
}
