using Host;
using System.Collections.Generic;
using BehaviorDesigner.Runtime;
using InControl;
using UnityEngine;
using Xunit;

namespace Game.Tests.Players
{
	/// <summary>The player on foot: walking, running, jumping, falling, landing, sliding, knockback.</summary>
	public class PlayerOnFootTests
	{
		private global::Player player;
		private CameraController camera;
		/// <summary>
		/// xUnit makes a new instance for each test, so this list holds only the current test's
		/// states.
		/// </summary>
		private readonly List<string> states = new List<string>();

		/// <summary>Flat ground at y = 0, the player standing on it, the camera behind.</summary>
		private void Scene(Vector3 start, System.Action more = null)
		{
			PlayerRig.Fresh();
			Engine.Build(() =>
			{
				IntroCaveScene.Floor(null, 0f, 400f);
				player = PlayerPrefab.BuildPlayer(start);
				camera = PlayerPrefab.BuildCamera(player.transform);
				if (more != null)
				{
					more();
				}
			});
			// The handler is added after the first frame, so states entered while the scene starts
			// are not recorded.
			EngineHost.Step();
			player.Visitor.OnStateChange += s => states.Add(s.Name);
		}

		[Fact]
		public void WalksOnALightPushAndRunsOnAFullOneWhereTheCameraLooks()
		{
			Scene(new Vector3(0f, 0.85f, 0f));
			HostPadDevice pad = InControlHost.AttachPad(InputDeviceStyle.XboxOne);
			Engine.RunUntil(() => player.IsInState("Grounded") && player.IsGrounded(), 2f, "player grounded");
			// Yaw 90 looks along +x, so pushing the stick up moves the player along +x, which is
			// why the checks below use x.
			camera.SetPosition(player.transform.position, Quaternion.Euler(0f, 90f, 0f));

			Vector3 start = player.transform.position;
			// At 0.3 of a full push the player walks 0.5 to 1.6 units in a second. The full push
			// below must cover more than 8 in two.
			pad.Hold(InputControlType.LeftStickUp, 0.3f);
			Engine.Run(1f);
			Vector3 walked = player.transform.position - start;
			Assert.InRange(walked.x, 0.5f, 1.6f);

			start = player.transform.position;
			pad.Hold(InputControlType.LeftStickUp, 1f);
			Engine.Run(2f);
			Vector3 ran = player.transform.position - start;
			Assert.True(ran.x > 8f, "ran " + ran);
			Assert.True(Mathf.Abs(ran.z) < 0.5f, "ran " + ran);
			Assert.Equal("Grounded", player.GetCurrentState());
			Assert.True(Vector3.Angle(player.transform.forward, Vector3.right) < 20f, "faces " + player.transform.forward);
		}

		[Fact]
		public void JumpsSteersInTheAirAndLands()
		{
			Scene(new Vector3(0f, 0.85f, 0f));
			Engine.RunUntil(() => player.IsInState("Grounded") && player.IsGrounded(), 2f, "player grounded");
			int jumps = 0;
			int landings = 0;
			player.OnJump += e => jumps++;
			player.OnLanded += e => landings++;
			float top = 0f;

			EngineHost.PressKey(KeyCode.Space);
			// Two frames pass before D is held, so the steering happens in the air, not on the
			// ground.
			EngineHost.Step(2);
			EngineHost.HoldKey(KeyCode.D);
			Engine.RunUntil(() =>
			{
				top = Mathf.Max(top, player.transform.position.y);
				return landings > 0 && player.IsInState("Grounded");
			}, 3f, "landed");
			EngineHost.ReleaseKey(KeyCode.D);

			Assert.Equal(1, jumps);
			Assert.True(top > 1.3f, "top " + top);
			Assert.Contains("Jumping", states);
			Assert.Contains("Falling", states);
			Assert.Contains("Landing", states);
			Assert.True(player.transform.position.x > 0.3f, "steered to " + player.transform.position);
		}

		[Fact]
		public void ALongFallEndsInASoftLanding()
		{
			// Starting 120 up is high enough for Freefalling. The landing must be Smoothland and
			// never the plain Landing.
			Scene(new Vector3(0f, 120f, 0f));
			int landings = 0;
			player.OnLanded += e => landings++;

			Engine.RunUntil(() => landings > 0 && player.IsInState("Grounded"), 15f, "landed");

			Assert.Contains("Freefalling", states);
			Assert.Contains("Smoothland", states);
			Assert.DoesNotContain("Landing", states);
			Assert.InRange(player.transform.position.y, 0.7f, 0.9f);
		}

		[Fact]
		public void SlidesDownASlopeTooSteepToStandOn()
		{
			Scene(new Vector3(0f, 0.85f, 0f), () => Slope(new Vector3(10f, 0f, 0f), 8f, 60f));
			// The ramp from x 10 to 18 rises 8 × tan 60° ≈ 13.86. At x 17.5 its surface is 7.5 ×
			// 1.73 ≈ 12.99, so the player starts about 1.8 above it.
			player.Teleport(new Vector3(17.5f, 14.8f, 0f), global::Player.TeleportMode.Point);

			Engine.RunUntil(() => player.IsInState("Sliding"), 3f, "sliding");
			float onSlope = player.transform.position.x;
			// Below x 2 the player is past the ramp's foot at x 10 and back on flat ground.
			Engine.RunUntil(() => player.IsInState("Grounded") && player.transform.position.x < 2f, 6f, "down the slope");

			Assert.True(onSlope > 10f, "slid from " + onSlope);
		}

		[Fact]
		public void IsKnockedBackAwayFromAnEnemy()
		{
			BehaviorTree enemy = null;
			Scene(new Vector3(0f, 0.85f, 0f), () =>
			{
				GameObject enemyObject = new GameObject("Enemy");
				enemyObject.transform.position = new Vector3(0f, 0.85f, -2f);
				enemy = enemyObject.AddComponent<BehaviorTree>();
				// The tree stays disabled here and is enabled for a single frame below, so the
				// knockback runs once.
				enemy.enabled = false;
				enemy.SetTasks(new KnockbackPlayer { knockbackStrength = 12f });
			});
			Engine.RunUntil(() => player.IsInState("Grounded") && player.IsGrounded(), 2f, "player grounded");

			enemy.enabled = true;
			EngineHost.Step();
			enemy.enabled = false;
			Engine.RunUntil(() => states.Contains("Knockback") && player.IsInState("Grounded"), 3f, "knocked back and recovered");

			// The enemy stands at z -2, behind the player at 0, so the push goes toward +z.
			Assert.True(player.transform.position.z > 2f, "pushed to " + player.transform.position);
		}

		/// <summary>A ramp rising along +x from its foot, as a mesh collider.</summary>
		private static void Slope(Vector3 foot, float length, float degrees)
		{
			float height = length * Mathf.Tan(degrees * Mathf.Deg2Rad);
			Mesh mesh = new Mesh();
			mesh.vertices = new[]
			{
				new Vector3(0f, 0f, -5f), new Vector3(0f, 0f, 5f),
				new Vector3(length, height, -5f), new Vector3(length, height, 5f)
			};
			mesh.triangles = new[] { 0, 1, 2, 2, 1, 3 };
			GameObject ramp = new GameObject("Slope");
			ramp.transform.position = foot;
			ramp.AddComponent<MeshCollider>().sharedMesh = mesh;
		}
	}
}
