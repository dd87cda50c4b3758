/*
 * Checks a baby llama in a fresh player scene. It follows a llama leader, switches to the player
 * once the herd comes near, then shows hearts, plays a sound and unlocks an achievement. Given no
 * leader, it stays where it is. The achievement goes through the platform API, signed in at the
 * start, and a handler registered with the ServiceLocator. The test reads the unlock back from the
 * platform's stats.
 */
using Host;
using DarkTonic.MasterAudio;
using Galaxy.Api;
using Pathfinding;
using UnityEngine;
using WelviDex.Achievements;
using Xunit;

namespace Game.Tests.Npc
{
	public class BabyLlamaTests
	{
		[Fact]
		public void TheBabyLlamaFollowsItsLeaderUntilThePlayerComesNearThenFollowsThePlayerWithItsAchievement()
		{
			PlayerRig.Fresh();
			// The platform signed in and the achievement handler registered, as the boot leaves them.
			GalaxyInstance.Init("client", "secret");
			GalaxyInstance.User().SignIn();
			GalaxyInstance.ProcessData();
			// The handler is registered as a factory that returns this one instance, so every
			// resolve gets the handler the test made.
			IAchievementHandler achievements = AchievementHandlerFactory.CreateHandler(new AchievementRepository());
			ServiceLocator.Register(() => achievements);

			global::Player player = null;
			Transform leader = null;
			Llambaby baby = null;
			Animator animator = null;
			ParticleSystem hearts = null;
			FollowLeader follow = null;
			GameObject calf = null;
			Engine.Build(() =>
			{
				IntroCaveScene.Floor(null, 0f, 200f);
				player = PlayerPrefab.BuildPlayer(new Vector3(0f, 0.85f, 0f));
				PlayerPrefab.BuildCamera(player.transform);
				NpcRig.Sounds("llama_baby_happy");
				leader = new GameObject("Llama").transform;
				leader.position = new Vector3(30f, 0f, 0f);
				leader.rotation = Quaternion.Euler(0f, -90f, 0f);
				GameObject go = new GameObject("Llambaby");
				// The baby at x 36 is six units behind its leader at x 30, and the calf at x 34.5
				// stands between them until it is destroyed.
				go.transform.position = new Vector3(36f, 0f, 0f);
				go.AddComponent<Seeker>();
				follow = go.AddComponent<FollowLeader>();
				Engine.Set(follow, "leader", leader.gameObject);
				Engine.Set(follow, "separationStrength", 100f);
				calf = new GameObject("Calf");
				calf.transform.position = new Vector3(34.5f, 0f, 0f);
				calf.AddComponent<SphereCollider>();
				calf.AddComponent<FollowLeader>();
				animator = go.AddComponent<Animator>();
				hearts = go.AddComponent<ParticleSystem>();
				baby = go.AddComponent<Llambaby>();
				Engine.Set(baby, "llambaLeader", leader.gameObject);
				Engine.Set(baby, "animator", animator);
				Engine.Set(baby, "heartParticles", hearts);
				Engine.Set(baby, "achievement", "LLAMA_FRIEND");
				Engine.Set(baby, "playerProximityAudio", "llama_baby_happy");
			});
			EngineHost.Step();
			// A calf on its way leaves the herd: the baby no longer keeps its distance from it.
			Object.Destroy(calf);
			Engine.RunUntil(() => player.IsInState("Human"), 2f, "the player in human form");
			// No hearts are emitted while the baby follows the llama.
			Assert.False(hearts.emission.enabled);

			// It trots up behind its leader and settles at its idle spot there, a step off the leader.
			Engine.Run(3f);
			// After three seconds the baby is within 4.5 of the leader. pClose is still 0, because
			// the player is far away at the origin.
			Assert.True(Vector3.Distance(baby.transform.position, leader.position) < 4.5f);
			Assert.Equal(0f, animator.GetFloat("pClose"));
			// It settles within 0.25 of the leader's position plus IdleOffset, and stays more than
			// 0.5 from the leader itself.
			Engine.RunUntil(() => Vector3.Distance(baby.transform.position, leader.position + follow.IdleOffset) < 0.25f, 10f, "the baby settled at its idle spot");
			Assert.True(Vector3.Distance(baby.transform.position, leader.position) > 0.5f);

			// The herd wanders within reach of the player.
			leader.position = new Vector3(12f, 0f, 0f);
			// With the leader moved to x 12, the baby comes near the player, and its FollowLeader
			// takes the player's object as leader.
			Engine.RunUntil(() => baby.GetComponent<FollowLeader>().Leader == player.gameObject, 10f, "the baby switched to the player");
			// The switch sets pClose to 1, turns on the hearts, plays the happy sound and unlocks
			// LLAMA_FRIEND.
			Assert.Equal(1f, animator.GetFloat("pClose"));
			Assert.True(hearts.emission.enabled);
			Assert.Contains("llama_baby_happy", MasterAudioHost.PlayedSounds);
			bool unlocked = false;
			uint time = 0;
			// GetAchievement fills both ref values, but only unlocked is checked.
			GalaxyInstance.Stats().GetAchievement("LLAMA_FRIEND", ref unlocked, ref time);
			Assert.True(unlocked);

			Engine.RunUntil(() => Vector3.Distance(player.transform.position, baby.transform.position) < 3f, 8f, "the baby beside the player");

			// Given no leader, it stops following and stays where it is.
			Vector3 at = baby.transform.position;
			// Half a second with a null leader leaves the position exactly as it was.
			baby.GetComponent<FollowLeader>().Leader = null;
			Engine.Run(0.5f);
			Assert.Equal(at, baby.transform.position);
		}
	}
}
