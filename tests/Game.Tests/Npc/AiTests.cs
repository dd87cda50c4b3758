using System.Collections.Generic;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime.Tasks.Senses;
using BehaviorDesigner.Runtime.Tasks.Waypoints;
using UnityEngine;
using Xunit;

namespace Game.Tests.Npc
{
	public class AiTests
	{
		/// <summary>Something the senses can perceive, as an entity prefab holds it.</summary>
		private static Entity Target(string name, Vector3 position)
		{
			GameObject go = new GameObject(name);
			go.transform.position = position;
			go.AddComponent<BoxCollider>();
			Entity entity = go.AddComponent<Entity>();
			VisualAspect sight = go.AddComponent<VisualAspect>();
			sight.Init(entity);
			AudioAspect sound = go.AddComponent<AudioAspect>();
			sound.Init(entity);
			// The sound carries five units: heard at three, not at seven.
			sound.Size = 5f;
			entity.visualAspect = sight;
			entity.audioAspect = sound;
			return entity;
		}

		[Fact]
		public void TheNpcSeesWhatIsNearOrInItsViewConeInRangeAndInSight()
		{
			Engine.Fresh();
			CanSee canSee = new CanSee();
			Entity player = null;
			Engine.Build(() =>
			{
				GameObject guard = new GameObject("Guard");
				Sensing sensing = guard.AddComponent<Sensing>();
				VisualSensor eyes = guard.AddComponent<VisualSensor>();
				eyes.Init(guard);
				// Within two units the guard feels all around; 1.5 behind is felt, 8 behind is
				// not.
				eyes.FeelingRange = 2f;
				// A 90 degree cone facing +z; the player straight ahead at z 8 is inside it.
				eyes.Angle = 90;
				// All layers, so the wall's collider blocks the sight line.
				eyes.LayerMask = ~0;
				sensing.visualSensor = eyes;
				canSee.senser = sensing;
				guard.AddComponent<BehaviorTree>().SetTasks(canSee);
				player = Target("Player", new Vector3(0, 0, 8));
			});

			EngineHost.Step();
			// The first result is the transform, the list holds every game object seen.
			Assert.Same(player.transform, canSee.firstResult.Value);
			Assert.Equal(new List<GameObject> { player.gameObject }, canSee.listResult.Value);

			// Behind it, outside the cone.
			player.transform.position = new Vector3(0, 0, -8);
			EngineHost.Step();
			Assert.Null(canSee.firstResult.Value);
			Assert.Empty(canSee.listResult.Value);

			// Close behind it: felt all around.
			player.transform.position = new Vector3(0, 0, -1.5f);
			EngineHost.Step();
			Assert.Same(player.transform, canSee.firstResult.Value);

			// Out of range ahead.
			player.transform.position = new Vector3(0, 0, 12);
			EngineHost.Step();
			Assert.Null(canSee.firstResult.Value);

			// In the cone but behind a wall.
			player.transform.position = new Vector3(0, 0, 8);
			GameObject wall = new GameObject("Wall");
			wall.transform.position = new Vector3(0, 0, 4);
			// Four wide at z 4, halfway between the guard at the origin and the player, so it
			// crosses the line.
			wall.AddComponent<BoxCollider>().size = new Vector3(4, 4, 0.5f);
			EngineHost.Step();
			Assert.Null(canSee.firstResult.Value);
		}

		[Fact]
		public void TheNpcHearsWhatPingsWithinItsSoundWhileThePingLasts()
		{
			Engine.Fresh();
			CanHear canHear = new CanHear();
			Entity player = null;
			Transform heardAt = null;
			Engine.Build(() =>
			{
				GameObject guard = new GameObject("Guard");
				Sensing sensing = guard.AddComponent<Sensing>();
				AudioSensor ears = guard.AddComponent<AudioSensor>();
				ears.Init(guard);
				ears.LayerMask = ~0;
				sensing.audioSensor = ears;
				canHear.senser = sensing;
				heardAt = new GameObject("HeardAt").transform;
				// Set off the origin so that moving it to zero when nothing is heard shows.
				heardAt.position = new Vector3(9, 9, 9);
				canHear.firstPointAsTransform = heardAt;
				guard.AddComponent<BehaviorTree>().SetTasks(canHear);
				player = Target("Player", new Vector3(3, 0, 0));
			});

			EngineHost.Step();
			Assert.Empty(canHear.listResult.Value);
			Assert.Equal(Vector3.zero, heardAt.position);

			// The ping lasts half a second.
			player.GetAspect<AudioAspect>().Ping(0.5f);
			EngineHost.Step();
			Assert.Equal(new Vector3(3, 0, 0), canHear.firstResult.Value);
			Assert.Equal(new Vector3(3, 0, 0), heardAt.position);

			// Beyond the sound's size it is not heard, even while it pings.
			player.transform.position = new Vector3(7, 0, 0);
			EngineHost.Step();
			Assert.Empty(canHear.listResult.Value);

			player.transform.position = new Vector3(3, 0, 0);
			// 0.6 seconds outlasts the 0.5 second ping.
			Engine.Run(0.6f);
			Assert.False(player.GetAspect<AudioAspect>().IsPinging());
			Assert.Empty(canHear.listResult.Value);
		}

		/// <summary>A task standing for the NPC walking to its node: it notes the node and whether it is claimed then.</summary>
		private class AtNode : Action
		{
			public SharedWaypointNode node;
			public readonly List<KeyValuePair<WaypointNode, bool>> visits = new List<KeyValuePair<WaypointNode, bool>>();

			public override TaskStatus OnUpdate()
			{
				visits.Add(new KeyValuePair<WaypointNode, bool>(node.Value, node.Value.IsClaimed));
				// Success lets the sequence go on to Release and the next loop.
				return TaskStatus.Success;
			}
		}

		private static SharedWaypointNode Node()
		{
			SharedWaypointNode node = new SharedWaypointNode();
			node.Name = "Node";
			// Every task names the same shared variable, so the node picked by GetRandom reaches
			// Claim, the walk and Release.
			node.IsShared = true;
			return node;
		}

		/// <summary>A square network A B D C, each corner linked to its two neighbours.</summary>
		private static WaypointNetwork Square(out WaypointNode a, out WaypointNode b, out WaypointNode c, out WaypointNode d)
		{
			WaypointNetwork network = new GameObject("Waypoints").AddComponent<WaypointNetwork>();
			a = Waypoint(network, new Vector3(0, 0, 0));
			b = Waypoint(network, new Vector3(10, 0, 0));
			c = Waypoint(network, new Vector3(0, 0, 10));
			d = Waypoint(network, new Vector3(10, 0, 10));
			Link(a, b);
			Link(a, c);
			Link(b, d);
			Link(c, d);
			return network;
		}

		private static WaypointNode Waypoint(WaypointNetwork network, Vector3 position)
		{
			WaypointNode node = ScriptableObject.CreateInstance<WaypointNode>();
			node.Position = position;
			// The node's private "network" field.
			Engine.Set(node, "network", network);
			network.Nodes.Add(node);
			return node;
		}

		private static void Link(WaypointNode x, WaypointNode y)
		{
			// Both directions, each as To on one side and From on the other.
			x.ConnectTo(y);
			y.ConnectFrom(x);
			y.ConnectTo(x);
			x.ConnectFrom(y);
		}

		[Fact]
		public void TheNpcWalksTheWaypointsFromTheClosestOnClaimingEachAndNeverTurningBack()
		{
			Engine.Fresh();
			WaypointNode a = null, b = null, c = null, d = null;
			AtNode walk = new AtNode { node = Node() };
			Engine.Build(() =>
			{
				WaypointNetwork network = Square(out a, out b, out c, out d);
				GameObject guard = new GameObject("Guard");
				// (1, 0, 1) is closest to A at the origin, so the walk starts at A.
				guard.transform.position = new Vector3(1, 0, 1);
				GetRandom next = new GetRandom { waypointNetwork = network, resultingNode = Node() };
				guard.AddComponent<BehaviorTree>().SetTasks(next, new Claim { node = Node() }, walk, new Release { node = Node() });
			});

			// One loop per step, so nine steps give nine visits.
			EngineHost.Step(9);
			Assert.Equal(9, walk.visits.Count);
			Assert.Same(a, walk.visits[0].Key);
			// Every node is claimed while the NPC is at it.
			Assert.All(walk.visits, v => Assert.True(v.Value));
			for (int i = 1; i < walk.visits.Count; i++)
			{
				// Each node is a neighbour of the one before.
				Assert.Contains(walk.visits[i].Key, walk.visits[i - 1].Key.To);
			}

			for (int i = 2; i < walk.visits.Count; i++)
			{
				// Never back to the node two visits ago; with two neighbours each, the walk goes
				// round the square.
				Assert.NotSame(walk.visits[i - 2].Key, walk.visits[i].Key);
			}

			// Release frees each node after its visit, so none stays claimed.
			Assert.All(new[] { a, b, c, d }, n => Assert.False(n.IsClaimed));
		}

		[Fact]
		public void ANodeClaimedByOneNpcCannotBeClaimedOrReleasedByAnother()
		{
			Engine.Fresh();
			WaypointNode a = null, b = null, c = null, d = null;
			AtNode walk = new AtNode { node = Node() };
			AtNode released = new AtNode { node = Node() };
			GameObject other = null;
			BehaviorTree guard = null;
			Engine.Build(() =>
			{
				WaypointNetwork network = Square(out a, out b, out c, out d);
				other = new GameObject("Other");
				guard = new GameObject("Guard").AddComponent<BehaviorTree>();
				GetRandom next = new GetRandom { waypointNetwork = network, resultingNode = Node() };
				guard.SetTasks(next, new Claim { node = Node() }, walk);
			});
			// Another owner holds A, the node closest to the guard at the origin, so the guard's
			// Claim fails and it never walks.
			Assert.True(a.Claim(other));

			EngineHost.Step();
			Assert.Empty(walk.visits);
			// Disabled so it stops trying while the checker runs.
			guard.enabled = false;

			BehaviorTree checker = new GameObject("Checker").AddComponent<BehaviorTree>();
			released.node = a;
			// A is claimed, but Release from a different owner fails, so the task after it never
			// runs.
			checker.SetTasks(new IsClaimed { node = a }, new Release { node = a }, released);
			EngineHost.Step();
			Assert.True(a.IsClaimed);
			Assert.Empty(released.visits);

			// The owner can release it.
			Assert.True(a.Release(other));
			Assert.False(a.IsClaimed);
		}
	}
}
