using Host;
using UnityEngine;
using Xunit;

namespace Game.Tests.Rest
{
	/// <summary>
	/// The character motors' settings as the player's states drive the character controller by
	/// them: jump height, a switched-off jump, flight boosts, and the zones that change the slope
	/// the motor slides on.
	/// </summary>
	public class MotorTests
	{
		private global::Player player;
		private CameraController camera;

		private void Scene(Vector3 start, System.Action more = null)
		{
			PlayerRig.Fresh();
			// Any extra objects are built in the same pass as the player, so they can refer to the
			// player. One step then lets the new scene start up.
			Engine.Build(() =>
			{
				IntroCaveScene.Floor(null, 0f, 2000f);
				player = PlayerPrefab.BuildPlayer(start);
				camera = PlayerPrefab.BuildCamera(player.transform);
				if (more != null)
				{
					more();
				}
			});
			EngineHost.Step();
		}

		[Fact]
		public void TheGroundMotorSetsTheJumpHeightAndASwitchedOffJumpLeavesThePlayerOnTheGround()
		{
			Scene(new Vector3(0f, 0.85f, 0f));
			Engine.RunUntil(() => player.IsInState("Grounded") && player.IsGrounded(), 2f, "player grounded");
			float ground = player.transform.position.y;
			player.Jumping.BaseHeight = 2f;
			float top = ground;
			EngineHost.PressKey(KeyCode.Space);
			Engine.RunUntil(() =>
			{
				top = Mathf.Max(top, player.transform.position.y);
				return top > ground && player.IsInState("Grounded");
			}, 3f, "jumped and landed");
			// BaseHeight 2 should give a peak about 2 units above the ground. The highest point is
			// tracked every frame until the player is grounded again.
			Assert.InRange(top - ground, 1.9f, 2.2f);

			player.Jumping.Enabled = false;
			top = ground;
			EngineHost.PressKey(KeyCode.Space);
			// With the jump switched off, 30 frames pass with no rise at all, checked to three
			// decimals.
			for (int i = 0; i < 30; i++)
			{
				EngineHost.Step();
				top = Mathf.Max(top, player.transform.position.y);
			}

			Assert.Equal(ground, top, 3);
			Assert.True(player.IsInState("Grounded"));
		}

		[Fact]
		public void FlightMotorSetsTheStartBoostAndTheFlapsGain()
		{
			Scene(new Vector3(0f, 300f, 0f));
			player.Flying.StartVelocityBoost = 30f;
			player.Flying.FlappyValues = new[] { 15f, 25f, 35f };
			Engine.RunUntil(() => player.IsInState("Freefalling"), 2f, "falling");
			// Horizontal speed is zero while falling, so any speed after the switch to flight
			// comes from the start boost.
			Assert.Equal(0f, new Vector2(player.Velocity.x, player.Velocity.z).magnitude, 3);

			EngineHost.PressKey(KeyCode.E);
			Engine.RunUntil(() => player.IsInState("Flying"), 0.5f, "flying");
			EngineHost.Step();
			// StartVelocityBoost of 30 gives a speed of about 30, pointing where the player faces.
			Assert.InRange(player.Velocity.magnitude, 29f, 30.5f);
			Assert.True(Vector3.Angle(player.transform.forward, player.Velocity) < 1f);

			// One second passes so the start boost is well behind the flap being measured.
			Engine.Run(1f);
			EngineHost.PressKey(KeyCode.Space);
			float gain = 0f;
			for (int i = 0; i < 40; i++)
			{
				float before = player.Velocity.magnitude;
				EngineHost.Step();
				gain = Mathf.Max(gain, player.Velocity.magnitude - before);
			}

			// The largest rise in one frame is the first flap value, 15.
			Assert.InRange(gain, 14.5f, 16f);
		}

		[Fact]
		public void SlopeZonesSetTheSlopeLimitTheMotorSlidesByWhileThePlayerIsIn()
		{
			Scene(new Vector3(0f, 0.85f, 0f), () =>
			{
				// The first zone spans z 4 to 8 and the second spans z 12 to 16. The checks below
				// fall inside and just past each zone.
				IntroCaveScene.TriggerVolume(null, "Slide zone", new Vector3(0f, 1f, 6f), new Vector3(4f, 2f, 4f)).AddComponent<SlideAngleChange>().newSlopeLimit = 20f;
				SlopeLimitChanger changer = IntroCaveScene.TriggerVolume(null, "Slope zone", new Vector3(0f, 1f, 14f), new Vector3(4f, 2f, 4f)).AddComponent<SlopeLimitChanger>();
				// SlopeLimitChanger is handed the player directly, while SlideAngleChange is given
				// no player.
				changer.player = player.gameObject;
				changer.newSlopeLimit = 60f;
			});
			Engine.RunUntil(() => player.IsInState("Grounded") && player.IsGrounded(), 2f, "player grounded");
			float original = player.Controller.slopeLimit;
			// The camera faces along +z, so holding W walks the player through both zones.
			camera.SetPosition(player.transform.position, Quaternion.identity);

			EngineHost.HoldKey(KeyCode.W);
			Engine.RunUntil(() => player.transform.position.z > 5f, 3f, "the first zone");
			Assert.Equal(20f, player.Controller.slopeLimit);
			// A 30 degree slope is steeper than the 20 degree limit.
			Assert.True(player.TooSteep(Mathf.Cos(30f * Mathf.Deg2Rad)));
			Engine.RunUntil(() => player.transform.position.z > 9f, 2f, "past the first zone");
			// Leaving a zone puts back the controller's own limit.
			Assert.Equal(original, player.Controller.slopeLimit);
			Engine.RunUntil(() => player.transform.position.z > 13f, 2f, "the second zone");
			Assert.Equal(60f, player.Controller.slopeLimit);
			// A 50 degree slope is within the 60 degree limit.
			Assert.False(player.TooSteep(Mathf.Cos(50f * Mathf.Deg2Rad)));
			Engine.RunUntil(() => player.transform.position.z > 17f, 2f, "past the second zone");
			Assert.Equal(original, player.Controller.slopeLimit);
		}
	}
}
