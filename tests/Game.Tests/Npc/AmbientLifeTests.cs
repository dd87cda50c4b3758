/*
 * Builds single ambient creatures in a fresh engine scene and checks what they do: a bird's
 * walk-then-fly behaviour tree, the limit on its flap sound, a fish's splash with its sound and
 * pooled effect, a frog's croaks and jump, a kite's idle state and rope, an animal's footstep
 * sound, and a ghost that reacts to the lantern. Each test resets with Engine.Fresh and builds its
 * objects inside Engine.Build, most of them setting serialized fields by name through Engine.Set.
 * The tests then advance time with Run, RunUntil or single Steps. They assert on transforms,
 * animator state, renderers, or the sound groups that MasterAudioHost recorded. Animation events
 * are raised with SendMessage and the event's method name.
 */
using System.Linq;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks.Movement.BirdAgents;
using BehaviorDesigner.Runtime.Tasks.Special.Birds;
using DarkTonic.MasterAudio;
using UnityEngine;
using Xunit;

namespace Game.Tests.Npc
{
	public class AmbientLifeTests
	{
		[Fact]
		public void TheBirdWalksToItsTargetThenFliesUpAndAway()
		{
			Engine.Fresh();
			BirdAgent bird = null;
			Engine.Build(() =>
			{
				GameObject go = new GameObject("Bird");
				bird = go.AddComponent<BirdAgent>();
				// Flight speed 10 and a maximum flight distance of 20 are set by field name. The
				// tree below seeks (3,0,0) at speed 2, with BirdFlight given after Seek.
				Engine.Set(bird, "flightSpeed", 10f);
				Engine.Set(bird, "maxFlightDistance", 20f);
				Seek seek = new Seek();
				seek.speed = 2f;
				seek.rotationSpeed = 5f;
				seek.targetVector = new Vector3(3, 0, 0);
				// The test expects the Seek task to run first and the flight to follow it.
				go.AddComponent<BehaviorTree>().SetTasks(seek, new BirdFlight());
				// A cliff along its way, on its right: the bird veers away from it.
				GameObject cliff = new GameObject("Cliff");
				// The box is centred at (20,10,-4) with size (60,40,1). It spans x from -10 to 50,
				// y from -10 to 30, and z from -4.5 to -3.5, so it stands just on the negative-z
				// side of the path. The later check that z is positive is the bird veering away
				// from it.
				cliff.transform.position = new Vector3(20, 10, -4);
				cliff.AddComponent<BoxCollider>().size = new Vector3(60, 40, 1);
			});

			// At speed 2 for one second the bird can cover about 2 units. That puts it inside the
			// window from 1 to 3, still on the ground and walking.
			Engine.Run(1f);
			Assert.Equal(BirdAgent.BehaviorType.Walking, bird.Behavior);
			Assert.Equal(0f, bird.transform.position.y);
			Assert.InRange(bird.transform.position.x, 1f, 3f);

			// When it takes off, it must be within 0.4 of the seek target, so the flight starts
			// only after the bird arrives.
			Engine.RunUntil(() => bird.Behavior == BirdAgent.BehaviorType.Flying, 1.5f, "the bird takes off");
			Assert.True(Vector3.Distance(bird.transform.position, new Vector3(3, 0, 0)) < 0.4f);
			// One second of flight at speed 10 takes the bird above 5 units high and past x 5,
			// with z ending positive, away from the cliff.
			Engine.Run(1f);
			Assert.True(bird.transform.position.y > 5f);
			Assert.True(bird.transform.position.x > 5f);
			Assert.True(bird.transform.position.z > 0f);
			// The flight ends either with the target reached or with the bird walking again.
			Engine.RunUntil(() => bird.HasReachedTarget || bird.Behavior == BirdAgent.BehaviorType.Walking, 2f, "the flight ends");
		}

		[Fact]
		public void TheBirdFlapsAtMostOnceATenthOfASecond()
		{
			Engine.Fresh();
			GameObject bird = null;
			Engine.Build(() =>
			{
				// Registers the flap sound group and places a player at the origin before the bird
				// is built.
				NpcRig.Sounds("bird_flap");
				NpcRig.Player(Vector3.zero);
				bird = new GameObject("Bird");
				bird.AddComponent<BirdAnimationEvent>();
			});
			Engine.Run(0.2f);

			// Animation events of the flap clip.
			bird.SendMessage("Flap");
			// The second flap in the same frame is dropped, so only one flap sound is recorded.
			bird.SendMessage("Flap");
			Assert.Single(MasterAudioHost.PlayedSounds, s => s == "bird_flap");
			// 0.12 seconds is past the tenth-of-a-second gap, so the third flap plays and the
			// count reaches 2.
			Engine.Run(0.12f);
			bird.SendMessage("Flap");
			Assert.Equal(2, MasterAudioHost.PlayedSounds.Count(s => s == "bird_flap"));
		}

		[Fact]
		public void TheFishSplashesWithSoundAndAPooledSplashAtItsJointOnlyNearTheCamera()
		{
			Engine.Fresh();
			// The splash prefab goes into an ObjectPoolData registered under the resource path
			// ObjectPool/ObjectPool, where the pool singleton finds it.
			GameObject splashPrefab = EngineHost.CreatePrefab("FishSplash");
			ObjectPoolData pool = ScriptableObject.CreateInstance<ObjectPoolData>();
			pool.Add(splashPrefab);
			EngineHost.RegisterResource("ObjectPool/ObjectPool", pool);
			Fish fish = null;
			Transform joint = null;
			CameraController camera = null;
			Engine.Build(() =>
			{
				NpcRig.Sounds("sfx_WAV_creature_frogs_splash");
				GameObject go = new GameObject("Fish");
				camera = NpcRig.Camera(go.transform);
				go.transform.position = new Vector3(0, 0, 20);
				go.AddComponent<Animator>();
				joint = new GameObject("FishJoint").transform;
				joint.SetParent(go.transform, false);
				joint.localPosition = new Vector3(0, 1, 0);
				fish = go.AddComponent<Fish>();
				Engine.Set(fish, "splashParticle", splashPrefab);
				Engine.Set(fish, "fishJoint", joint);
			});
			ObjectPool objectPool = ObjectPool.Instance;
			// The test waits for the pool to report Populated before splashing, because the splash
			// effect is taken from the pool.
			Engine.RunUntil(() => objectPool.Populated, 1f, "the pool populated");
			// Near the camera, 20 units away, the animator has fireEvents on.
			Assert.True(fish.GetComponent<Animator>().fireEvents);

			fish.gameObject.SendMessage("Splash");
			Assert.Contains("sfx_WAV_creature_frogs_splash", MasterAudioHost.PlayedSounds);
			// After the splash no pooled copy is left. The first unpooled copy sits at the joint's
			// world position: the fish is at (0,0,20) and the joint 1 unit above it, which gives
			// (0,1,20).
			Assert.Equal(0, objectPool.Entries["FishSplash"].PooledCount);
			Assert.Equal(joint.position, objectPool.Entries["FishSplash"].UnpooledObjects[0].transform.position);

			// Far from the camera its animation raises no events.
			camera.Position = new Vector3(0, 0, 200);
			// One step after the camera moves 180 units further off, fireEvents is off.
			EngineHost.Step();
			Assert.False(fish.GetComponent<Animator>().fireEvents);
		}

		[Fact]
		public void TheFrogCroaksAtRandomUntilThePlayerComesThenJumps()
		{
			Engine.Fresh();
			Frog frog = null;
			Player player = null;
			Engine.Build(() =>
			{
				NpcRig.Sounds("frog_croak");
				// The frog's trigger box, 3 units wide and centred at x 5, reaches from x 3.5 to
				// 6.5.
				frog = NpcRig.TriggerBox<Frog>("Frog", new Vector3(5, 0, 0), new Vector3(3, 3, 3));
				frog.gameObject.AddComponent<Animator>();
				Engine.Set(frog, "audioGroupName", "frog_croak");
				// Croaks come after random gaps of 0.5 to 1 second.
				Engine.Set(frog, "minDelay", 0.5f);
				Engine.Set(frog, "maxDelay", 1f);
				player = NpcRig.Player(Vector3.zero);
			});
			// In 2.05 seconds this gives at least 2 croaks, with every gap at 1 second, and at
			// most 4, with every gap at 0.5 seconds. That is the asserted range.
			Engine.Run(2.05f);
			int croaks = MasterAudioHost.PlayedSounds.Count(s => s == "frog_croak");
			Assert.InRange(croaks, 2, 4);

			// Walking to x 4 enters the box. The frog's Jump bool is set, and croaking stops, so
			// three more seconds add no croak.
			NpcRig.Walk(player, new Vector3(4, 0, 0));
			Assert.True(frog.GetComponent<Animator>().GetBool("Jump"));
			Engine.Run(3f);
			Assert.Equal(croaks, MasterAudioHost.PlayedSounds.Count(s => s == "frog_croak"));
		}

		[Fact]
		public void TheKiteIdlesAtARandomPhaseAndItsRopeFollowsTheKiteAndTheGround()
		{
			Engine.Fresh();
			Kite kite = null;
			Animator animator = null;
			Transform kiteJoint = null, ropeKite = null, ropeGround = null, anchor = null;
			// The controller has layer-0 states named Rest and Fly, and idleState names Fly, so
			// activation has to pick Fly.
			RuntimeAnimatorController controller = EngineHost.CreateAnimatorController("Kite");
			EngineHost.AddAnimatorState(controller, 0, "Rest", 1f);
			EngineHost.AddAnimatorState(controller, 0, "Fly", 4f);
			Engine.Build(() =>
			{
				kite = new GameObject("Kite").AddComponent<Kite>();
				animator = kite.gameObject.AddComponent<Animator>();
				animator.runtimeAnimatorController = controller;
				kiteJoint = new GameObject("KiteJoint").transform;
				kiteJoint.position = new Vector3(0, 20, 0);
				ropeKite = new GameObject("RopeTop").transform;
				ropeGround = new GameObject("RopeBottom").transform;
				anchor = new GameObject("Anchor").transform;
				anchor.position = new Vector3(2, 0, 2);
				DynamicPoint ground = new DynamicPoint(anchor);
				Engine.Set(kite, "animator", animator);
				Engine.Set(kite, "idleState", "Fly");
				Engine.Set(kite, "kiteJoint", kiteJoint);
				Engine.Set(kite, "kiteJointOffset", new Vector3(0, -0.5f, 0));
				Engine.Set(kite, "groundPoint", ground);
				Engine.Set(kite, "ropeJointKite", ropeKite);
				Engine.Set(kite, "ropeJointGround", ropeGround);
			});
			// One step lets the components start before Activate is called.
			EngineHost.Step();

			kite.Activate(null);
			EngineHost.Step();
			Assert.True(animator.GetCurrentAnimatorStateInfo(0).IsName("Fly"));

			// The rope's kite end follows the joint plus the offset: (1,22,3) + (0,-0.5,0) =
			// (1,21.5,3). The ground end sits on the anchor, at (2,0,2).
			kiteJoint.position = new Vector3(1, 22, 3);
			EngineHost.Step();
			Assert.Equal(new Vector3(1, 21.5f, 3), ropeKite.position);
			Assert.Equal(anchor.position, ropeGround.position);
		}

		[Fact]
		public void AnAnimalStepSoundsFromItsFoot()
		{
			Engine.Fresh();
			GameObject llama = null;
			Engine.Build(() =>
			{
				NpcRig.Sounds("llama_step");
				llama = new GameObject("Llama");
				AnimalFootSteps steps = llama.AddComponent<AnimalFootSteps>();
				steps.soundGroup = "llama_step";
				steps.soundOrigin = llama.transform;
			});
			EngineHost.Step();

			// The FootStep animation event plays the sound group set on the component.
			llama.SendMessage("FootStep");
			Assert.Contains("llama_step", MasterAudioHost.PlayedSounds);
		}

		[Fact]
		public void TheGhostShowsWhileTheLanternIsLitInRangeAndHidesFarAway()
		{
			Engine.Fresh();
			// Four separate materials without a shader, so the renderer's array shows which set is
			// applied.
			Material bodyHidden = new Material((Shader)null), bodyShowing = new Material((Shader)null);
			Material boneHidden = new Material((Shader)null), boneShowing = new Material((Shader)null);
			Player player = null;
			MeshRenderer renderer = null;
			Engine.Build(() =>
			{
				player = NpcRig.Player(Vector3.zero);
				// A lantern range of 10, with the ghost 8 units away, puts the ghost in range.
				player.LanternWrapper.Lantern.MainLight.range = 10f;
				GameObject go = new GameObject("Ghost");
				go.transform.position = new Vector3(0, 0, 8);
				renderer = go.AddComponent<MeshRenderer>();
				renderer.sharedMaterials = new[] { bodyHidden, boneHidden };
				Ghost ghost = go.AddComponent<Ghost>();
				Engine.Set(ghost, "renderer", renderer);
				// The body set works on material slot 0 and the bone set on slot 1, matching the
				// renderer's two materials.
				Engine.Set(ghost, "bodyMaterials", Materials(bodyShowing, bodyHidden, 0));
				Engine.Set(ghost, "boneMaterials", Materials(boneShowing, boneHidden, 1));
			});
			// With the lantern not shown, the ghost keeps its hidden materials but is still
			// rendered.
			Engine.Run(0.1f);
			Assert.Equal(new[] { bodyHidden, boneHidden }, renderer.sharedMaterials);
			Assert.True(renderer.enabled);

			player.LanternWrapper.Show();
			Engine.RunUntil(() => player.LanternWrapper.IsShowing, 2f, "the lantern lit");
			EngineHost.Step();
			Assert.Equal(new[] { bodyShowing, boneShowing }, renderer.sharedMaterials);

			player.LanternWrapper.Hide();
			Engine.RunUntil(() => !player.LanternWrapper.IsShowing, 2f, "the lantern out");
			EngineHost.Step();
			// Still in range: it keeps showing until the lantern is out of range too.
			Assert.Equal(new[] { bodyShowing, boneShowing }, renderer.sharedMaterials);

			// At z -30 the player is 38 units from the ghost, outside the range of 10. The hidden
			// set comes back and the renderer is turned off.
			NpcRig.Walk(player, new Vector3(0, 0, -30));
			EngineHost.Step();
			Assert.Equal(new[] { bodyHidden, boneHidden }, renderer.sharedMaterials);
			Assert.False(renderer.enabled);
		}

		private static Ghost.MaterialSet Materials(Material showing, Material hidden, int index)
		{
			// The set is held as object, so Engine.Set writes to the same instance that is cast
			// back and returned.
			object set = new Ghost.MaterialSet();
			Engine.Set(set, "showing", showing);
			Engine.Set(set, "hidden", hidden);
			Engine.Set(set, "index", index);
			return (Ghost.MaterialSet)set;
		}
	}
}
