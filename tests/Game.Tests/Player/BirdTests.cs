using Host;
using System.Collections.Generic;
using InControl;
using UnityEngine;
using Xunit;

namespace Game.Tests.Players
{
	/// <summary>The player as a bird: transforming from a fall, flying, wind currents and rings, turning back.</summary>
	public class PlayerBirdTests
	{
		private global::Player player;
		private CameraController camera;
		/// <summary>
		/// xUnit makes a new instance for each test, so this list starts empty in every test.
		/// </summary>
		private readonly List<string> states = new List<string>();

		/// <summary>The player falling from high above flat ground, then transformed into the bird.</summary>
		private void TakeOff(System.Action more = null)
		{
			// "windTrail" registers the pooled trail that the wind ring test hands to its ring.
			PlayerRig.Fresh("windTrail");
			Engine.Build(() =>
			{
				IntroCaveScene.Floor(null, 0f, 2000f);
				// Starting 200 units up leaves time to fall, transform and fly over the 2000-unit
				// floor.
				player = PlayerPrefab.BuildPlayer(new Vector3(0f, 200f, 0f));
				camera = PlayerPrefab.BuildCamera(player.transform);
				if (more != null)
				{
					more();
				}
			});
			EngineHost.Step();
			// Subscribed after the first step, so state changes before it are not recorded.
			player.Visitor.OnStateChange += s => states.Add(s.Name);
			Engine.RunUntil(() => player.IsInState("Freefalling"), 2f, "falling");
			// Pressing E while freefalling turns the player into the bird.
			EngineHost.PressKey(KeyCode.E);
			Engine.RunUntil(() => player.IsInState("Flying"), 0.5f, "flying");
		}

		[Fact]
		public void TransformsFromAFallFliesFlapsAndTurnsBackOnTransform()
		{
			var forms = new List<global::Player.PlayerState>();
			int flaps = 0;
			TakeOff();
			player.OnTransform += e => forms.Add(e.State);
			player.OnFlap += e => flaps++;
			Assert.True(player.IsInState("Bird"));
			// The transformation's trails and particles, from the pool (the human form it starts in took
			// trails too); the particles follow the player.
			Assert.Equal(2, ObjectPool.Instance.Entries[global::Player.EFFECT_TRANSFORM_TRAILS].UnpooledCount);
			GameObject particles = ObjectPool.Instance.Entries[global::Player.EFFECT_TRANSFORM_PARTICLE].UnpooledObjects[0];
			Engine.Run(1f);
			Assert.Equal(player.transform.position, particles.transform.position);
			Assert.Equal(0f, player.Height);
			float speed = player.Velocity.magnitude;
			Assert.True(speed > 10f, "speed " + speed);

			EngineHost.PressKey(KeyCode.Space);
			Engine.RunUntil(() => flaps == 1, 1f, "flap");
			// Two more frames let the flap's push show in the velocity.
			EngineHost.Step(2);
			Assert.True(player.Velocity.magnitude > speed + 5f, "flapped from " + speed + " to " + player.Velocity.magnitude);

			EngineHost.PressKey(KeyCode.E);
			Engine.RunUntil(() => player.IsInState("Human"), 0.5f, "human again");
			// Turning human in mid-air leaves the player falling.
			Assert.Equal("Freefalling", player.GetCurrentState());
			// Only the turn back is recorded, since this handler is added after the takeoff.
			Assert.Equal(new[] { global::Player.PlayerState.Human }, forms);
		}

		[Fact]
		public void EachTransformationSpawnsItsTrailsAndTheFirstGoBackToThePoolAfterTheirLife()
		{
			TakeOff();
			List<GameObject> trails = ObjectPool.Instance.Entries[global::Player.EFFECT_TRANSFORM_TRAILS].UnpooledObjects;
			// The newest trails are the last entry, the ones spawned by the takeoff.
			GameObject first = trails[trails.Count - 1];
			Engine.Run(1f);
			int before = trails.Count;
			EngineHost.PressKey(KeyCode.E);
			Engine.RunUntil(() => player.IsInState("Human"), 0.5f, "human again");
			// Turning back spawns one more set while the first is still out.
			Assert.Equal(before + 1, trails.Count);
			Assert.Contains(first, trails);

			Engine.RunUntil(() => !trails.Contains(first), 2f, "the first trails back in the pool");
			Assert.False(first.activeSelf);
		}

		[Fact]
		public void TurnsBackIntoHumanOnTouchingAWall()
		{
			TakeOff(() =>
			{
				GameObject wall = new GameObject("Wall");
				// A wall 40 units ahead across the flight path: 100 wide, 400 tall and 2 thick.
				wall.transform.position = new Vector3(0f, 200f, 40f);
				wall.AddComponent<BoxCollider>().size = new Vector3(100f, 400f, 2f);
			});

			Engine.RunUntil(() => player.IsInState("Human"), 5f, "human again");

			Assert.Equal("Freefalling", player.GetCurrentState());
			// Past z 30 shows it turned back at the wall rather than earlier.
			Assert.True(player.transform.position.z > 30f, "at " + player.transform.position);
		}

		[Fact]
		public void RidesAWindCurrent()
		{
			TakeOff(() =>
			{
				GameObject current = IntroCaveScene.TriggerVolume(null, "Updraft", new Vector3(0f, 200f, 40f), new Vector3(60f, 60f, 40f));
				// Turned so the trigger's forward points up, which the wind direction checked
				// below must follow.
				current.transform.rotation = Quaternion.LookRotation(Vector3.up);
				current.AddComponent<WindTunnel>();
			});

			Engine.RunUntil(() => player.IsInState("Wind"), 5f, "in the wind");
			float height = player.transform.position.y;
			Assert.True(Vector3.Angle(Vector3.up, player.Flying.WindDir) < 1f);
			Engine.RunUntil(() => player.IsInState("Flying"), 10f, "out of the wind");

			Assert.True(player.transform.position.y > height + 10f, "rose from " + height + " to " + player.transform.position.y);
			Assert.False(player.Flying.IsInWind);
		}

		[Fact]
		public void DashesThroughAWindRing()
		{
			DashWind ring = null;
			TakeOff(() =>
			{
				// Five units below the flight height and 40 ahead, 30 by 30 by 10, in the flight
				// path.
				ring = IntroCaveScene.TriggerVolume(null, "Wind ring", new Vector3(0f, 195f, 40f), new Vector3(30f, 30f, 10f)).AddComponent<DashWind>();
				Engine.Set(ring, "pooledTrail", EngineHost.CreatePrefab("windTrail"));
			});

			Engine.RunUntil(() => player.IsInState("FlyDash"), 5f, "dashing");
			// Speed is sampled three frames into the dash, before it ends.
			EngineHost.Step(3);
			float speed = player.Velocity.magnitude;
			Engine.RunUntil(() => player.IsInState("Flying"), 3f, "flying on");

			Assert.True(speed > 30f, "dashed at " + speed);
			// After the dash, flight uses gravity.
			Assert.True(player.Movement.UseGravity);
		}
	}
}
