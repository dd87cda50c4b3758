using UnityEngine;
using UnityEngine.AI;
using Xunit;
using Host;

namespace Game.Tests.Npc
{
	/// <summary>
	/// Twenty-five near butterflies take three frames at ten a frame. The far one is activated
	/// first and takes a slot in the first frame, so 9 near ones run after it, then 19, then all
	/// 25.
	/// </summary>
	public class AnimalTests
	{
		[Fact]
		public void TheAnimalUpdaterTicksTenRegisteredAnimalsAFrameInTurn()
		{
			Engine.Fresh();
			Butterfly[] near = new Butterfly[25];
			Butterfly far = null;
			Engine.Build(() =>
			{
				NpcRig.Camera(NpcRig.Player(Vector3.zero).transform);
				for (int i = 0; i < near.Length; i++)
				{
					near[i] = Butterfly("Butterfly", new Vector3(i * 0.2f, 0, 5));
				}

				// At 80 units it lies outside the animation range. Its animator starts enabled so
				// that the first ticked frame shows the updater turning it off.
				far = Butterfly("FarButterfly", new Vector3(0, 0, 80));
				Animator(far).enabled = true;
			});
			EngineHost.Step();

			// The world piece holding them became active.
			far.Activate(null);
			foreach (Butterfly butterfly in near)
			{
				butterfly.Activate(null);
			}

			EngineHost.Step();
			Assert.False(Animator(far).enabled);
			Assert.Equal(9, System.Array.FindAll(near, b => Animator(b).enabled).Length);

			EngineHost.Step();
			Assert.Equal(19, System.Array.FindAll(near, b => Animator(b).enabled).Length);
			EngineHost.Step();
			Assert.All(near, b => Assert.True(Animator(b).enabled));
			// Animation events only within the smaller range.
			Assert.True(Animator(near[0]).fireEvents);

			// Inactive again: no longer ticked.
			far.Inactivate(null);
			// Re-enabled by hand so the check below shows that nothing switches it off once it is
			// inactive.
			Animator(far).enabled = true;
			EngineHost.Step(3);
			Assert.True(Animator(far).enabled);
		}

		private static Butterfly Butterfly(string name, Vector3 position)
		{
			GameObject go = new GameObject(name);
			go.transform.position = position;
			Animator animator = go.AddComponent<Animator>();
			animator.enabled = false;
			Butterfly butterfly = go.AddComponent<Butterfly>();
			Engine.Set(butterfly, "animator", animator);
			Engine.Set(butterfly, "animationState", "Flap");
			return butterfly;
		}

		private static Animator Animator(Butterfly butterfly)
		{
			return butterfly.GetComponent<Animator>();
		}

		private static string State<T>(MonoBehaviour animal) where T : MonoBehaviour
		{
			return Engine.Get<FSMManager<T>>(animal, "stateManager").CurrentStateName;
		}

		[Fact]
		public void TheLlamaRestsRoamsAndFleesFromThePlayerWithABleat()
		{
			Engine.Fresh();
			// Fixed seed so the llama's random rest and roam choices repeat from run to run within
			// the time limits below.
			Random.InitState(3);
			LlambaAI llama = null;
			Player player = null;
			AudioClip bleat = EngineHost.CreateAudioClip("bleat", 1f);
			Engine.Build(() =>
			{
				GameObject go = new GameObject("Llama");
				go.AddComponent<NavMeshAgent>();
				go.AddComponent<Animator>();
				go.AddComponent<AudioSource>();
				llama = go.AddComponent<LlambaAI>();
				Engine.Set(llama, "sounds", new[] { bleat });
				// At 100 units the player is far enough not to scare the llama.
				player = NpcRig.Player(new Vector3(100, 0.8f, 0));
			});
			EngineHost.Step();
			Assert.Equal("Resting", State<LlambaAI>(llama));

			Engine.RunUntil(() => State<LlambaAI>(llama) == "Roaming", 7f, "the llama roams");
			Assert.Equal(1f, llama.Agent.speed);
			Vector3 start = llama.transform.position;
			EngineHost.Step(10);
			Assert.NotEqual(start, llama.transform.position);

			// Walk takes an offset, so this places the player 3 units beside the llama, close
			// enough to make it flee.
			NpcRig.Walk(player, llama.transform.position + new Vector3(3, 0.8f, 0) - player.transform.position);
			EngineHost.Step();
			Assert.Equal("Fleeing", State<LlambaAI>(llama));
			Assert.Equal(8f, llama.Agent.speed);
			AudioSource voice = llama.GetComponent<AudioSource>();
			Assert.True(voice.isPlaying);
			Assert.Same(bleat, voice.clip);

			// It keeps fleeing at least two seconds, then rests once the player is away.
			NpcRig.Walk(player, new Vector3(50, 0, 0));
			// 1.5 seconds is short of the two-second minimum flight, so it must still be fleeing.
			Engine.Run(1.5f);
			Assert.Equal("Fleeing", State<LlambaAI>(llama));
			Engine.RunUntil(() => State<LlambaAI>(llama) == "Resting", 1f, "the llama rests again");

			// The flight stopped its agent; it walks again when it next roams.
			Engine.RunUntil(() => State<LlambaAI>(llama) == "Roaming", 7f, "the llama roams again");
			start = llama.transform.position;
			EngineHost.Step(10);
			Assert.NotEqual(start, llama.transform.position);
		}

		[Fact]
		public void TheGoatLlamaFollowsThePlayerWithinItsDistanceAndRoamsBeyond()
		{
			Engine.Fresh();
			GoatLlambaAI goat = null;
			Player player = null;
			Engine.Build(() =>
			{
				GameObject go = new GameObject("GoatLlama");
				go.AddComponent<NavMeshAgent>();
				go.AddComponent<Animator>();
				goat = go.AddComponent<GoatLlambaAI>();
				// At 40 units away, beyond the follow distance, the goat llama starts out roaming.
				player = NpcRig.Player(new Vector3(40, 0, 0));
			});
			EngineHost.Step();
			Assert.Equal("Roaming", State<GoatLlambaAI>(goat));

			// It reaches its roam target, rests, and roams on again.
			Engine.RunUntil(() => State<GoatLlambaAI>(goat) == "Resting", 12f, "the goat llama rests");
			Engine.RunUntil(() => State<GoatLlambaAI>(goat) == "Roaming", 6f, "the goat llama roams again");
			Vector3 rested = goat.transform.position;
			EngineHost.Step(10);
			Assert.NotEqual(rested, goat.transform.position);

			// Puts the player 12 units off, inside the follow distance.
			NpcRig.Walk(player, goat.transform.position + new Vector3(12, 0, 0) - player.transform.position);
			EngineHost.Step();
			Assert.Equal("Follow", State<GoatLlambaAI>(goat));
			Assert.Equal(8f, goat.Agent.speed);
			// It comes up to about three metres from the player and stays there.
			Engine.Run(3f);
			float distance = Vector3.Distance(goat.transform.position, player.transform.position);
			Assert.InRange(distance, 2.5f, 3.5f);

			// Another 30 units along x leaves the player about 33 units away, beyond the follow
			// distance.
			NpcRig.Walk(player, new Vector3(30, 0, 0));
			EngineHost.Step();
			Assert.Equal("Roaming", State<GoatLlambaAI>(goat));
			// It walks off on its roam again.
			Vector3 left = goat.transform.position;
			EngineHost.Step(10);
			Assert.NotEqual(left, goat.transform.position);
		}
	}
}
