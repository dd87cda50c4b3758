/*
 * Exercises the player camera: orbiting with the right stick or the mouse, following a walking
 * player, pitch limits, snapping behind the player on reset, scripted shots from a trigger, screen
 * shake from a volume, and roll during flight. Scene builds a standing player and camera through
 * PlayerRig.Standing and stores both in fields the tests share. The mouse test uses a full session
 * and finds the camera there, and the flight test builds its own start high in the air. Angles are
 * read from the camera anchor's rotation and compared with Mathf.DeltaAngle, so 359 and -1 read as
 * the same angle.
 */
using Host;
using InControl;
using UnityEngine;
using WelviDex.Extensions;
using Xunit;

namespace Game.Tests.Players
{
	/// <summary>The camera following the player: orbit, snap behind, scripted shots, shakes.</summary>
	public class PlayerCameraTests
	{
		private global::Player player;
		private CameraController camera;

		/// <summary>
		/// Each test calls this once before using the fields. The optional action adds extra
		/// objects to the scene build.
		/// </summary>
		private void Scene(System.Action more = null)
		{
			PlayerRig.Fresh();
			player = PlayerRig.Standing(400f, more, out camera);
		}

		/// <summary>
		/// eulerAngles.y lies between 0 and 360, so callers compare it through DeltaAngle.
		/// </summary>
		private static float Yaw(CameraController camera)
		{
			return camera.Anchor.Rotation.eulerAngles.y;
		}

		[Fact]
		public void OrbitsWithTheLookInputAndFollowsThePlayer()
		{
			FollowPlayer follower = null;
			Scene(() =>
			{
				// An object that follows the player across the ground and keeps its own height.
				follower = new GameObject("Follower").AddComponent<FollowPlayer>();
				// With followPostitionY off, the follower keeps its own height. After the walk it
				// sits at the walked point plus the offset's z of 2, and the offset's y of 1
				// leaves no trace.
				follower.followPostitionY = false;
				follower.offset = new Vector3(0f, 1f, 2f);
			});
			HostPadDevice pad = InControlHost.AttachPad(InputDeviceStyle.XboxOne);
			float yaw = Yaw(camera);

			// One second of right stick, then half a second to settle, must turn the yaw by more
			// than 20 degrees.
			pad.Hold(InputControlType.RightStickRight);
			Engine.Run(1f);
			pad.Release(InputControlType.RightStickRight);
			Engine.Run(0.5f);
			float turned = Mathf.DeltaAngle(yaw, Yaw(camera));
			Assert.True(turned > 20f, "turned " + turned);

			// Two seconds of walking forward must cover more than 8 horizontal units. The camera
			// must stay 4 to 6 units away and look within 10 degrees of the walked direction.
			pad.Hold(InputControlType.LeftStickUp);
			Engine.Run(2f);
			pad.Release(InputControlType.LeftStickUp);
			Engine.Run(1f);
			Vector3 walked = player.transform.position.Horizontal();
			Assert.True(walked.magnitude > 8f, "walked " + walked);
			Assert.InRange(Vector3.Distance(camera.Position, player.transform.position), 4f, 6f);
			Assert.True(Vector3.Angle(camera.CachedTransform.forward.Horizontal(), walked) < 10f, "looks along " + camera.CachedTransform.forward);
			Assert.Equal(walked + new Vector3(0f, 0f, 2f), follower.transform.position);
		}

		[Fact]
		public void InANewGameFromTheHostsStartTheMouseTurnsTheCamera()
		{
			using (MenusRig.StartSession())
			{
				CameraController hostCamera = Object.FindObjectOfType<CameraController>();
				Vector3 before = hostCamera.Anchor.Rotation.eulerAngles;

				// 100 pixels right and 50 up, for one frame: the axes read 10 and 5 that frame, 0 the next.
				EngineHost.MoveMouse(new Vector2(100f, 50f));
				// Two steps: the first reads the move and the second reads 0. Yaw changes by 18
				// degrees and pitch by -9, which is 1.8 degrees per axis unit for the readings of
				// 10 and 5. The upward move lowers x.
				EngineHost.Step(2);
				Vector3 after = hostCamera.Anchor.Rotation.eulerAngles;

				Assert.InRange(Mathf.DeltaAngle(before.y, after.y), 17.9f, 18.1f);
				Assert.InRange(Mathf.DeltaAngle(before.x, after.x), -9.1f, -8.9f);
			}
		}

		[Fact]
		public void LookingUpOrDownStopsAtSixtyDegrees()
		{
			Scene();
			HostPadDevice pad = InControlHost.AttachPad(InputDeviceStyle.XboxOne);
			var pitches = new System.Collections.Generic.List<float>();
			// Each direction is held for three seconds and then read as a signed pitch. Looking up
			// ends near -60 and looking down near 60.
			foreach (InputControlType look in new[] { InputControlType.RightStickUp, InputControlType.RightStickDown })
			{
				pad.Hold(look);
				Engine.Run(3f);
				pad.Release(look);
				Engine.Run(0.3f);
				pitches.Add(Mathf.DeltaAngle(0f, camera.Anchor.Rotation.eulerAngles.x));
			}

			Assert.InRange(pitches[0], -60.01f, -59f);
			Assert.InRange(pitches[1], 59f, 60.01f);
		}

		[Fact]
		public void SnapsBehindThePlayerOnReset()
		{
			Scene();
			HostPadDevice pad = InControlHost.AttachPad(InputDeviceStyle.XboxOne);
			pad.Hold(InputControlType.RightStickLeft);
			Engine.Run(1.5f);
			pad.Release(InputControlType.RightStickLeft);
			Engine.Run(0.3f);
			// The yaw is first pushed more than 30 degrees off 0, so the snap has a visible turn
			// to make.
			Assert.True(Mathf.Abs(Mathf.DeltaAngle(Yaw(camera), 0f)) > 30f, "yaw " + Yaw(camera));

			// Left shift starts the Snap state. Once the camera is back in Grounded, the yaw must
			// be within a degree of 0.
			EngineHost.PressKey(KeyCode.LeftShift);
			Engine.RunUntil(() => camera.IsInState("Snap"), 0.5f, "snapping");
			Engine.RunUntil(() => camera.IsInState("Grounded"), 1.5f, "back to following");

			Assert.True(Mathf.Abs(Mathf.DeltaAngle(Yaw(camera), 0f)) < 1f, "yaw " + Yaw(camera));
		}

		[Fact]
		public void TakesAScriptedShotAndGivesControlBack()
		{
			Trigger shot = null;
			Vector3 view = new Vector3(10f, 6f, 10f);
			Scene(() =>
			{
				// The activator trigger surrounds the player near the origin. The test raises the
				// lantern and then presses E to use it.
				shot = IntroCaveScene.TriggerVolume(null, "Activator", new Vector3(0f, 1f, 0f), new Vector3(3f, 3f, 3f)).AddComponent<Trigger>();
				shot.UseCameraLocation = true;
				Engine.Set(shot, "cameraLocation", new CameraLocation(view, Vector3.back));
			});
			PlayerRig.RaiseLantern(player);

			EngineHost.PressKey(KeyCode.E);
			Engine.RunUntil(() => camera.CurrentMode == CameraController.Mode.Manual, 0.5f, "shot taken");
			// After 1.5 seconds the camera sits at the shot point and ignores look input. When
			// control returns, it comes back to 4 to 6 units from the player.
			Engine.Run(1.5f);
			Assert.True(Vector3.Distance(camera.Position, view) < 0.01f, "camera at " + camera.Position);
			Assert.False(camera.TakesInput);

			Engine.RunUntil(() => camera.CurrentMode == CameraController.Mode.Automatic, 2f, "control given back");
			Assert.True(camera.TakesInput);
			Engine.Run(0.5f);
			Assert.InRange(Vector3.Distance(camera.Position, player.transform.position), 4f, 6f);
		}

		[Fact]
		public void ShakesWhenThePlayerEntersAShakeVolume()
		{
			Scene(() =>
			{
				// The volume at z 6 spans z 5 to 7, so walking forward on W reaches it. With
				// decayRate 2, the test expects the shake to die within a second.
				GameObject volume = IntroCaveScene.TriggerVolume(null, "Rumble", new Vector3(0f, 1f, 6f), new Vector3(4f, 4f, 2f));
				ScreenShakeOnTrigger shake = volume.AddComponent<ScreenShakeOnTrigger>();
				Engine.Set(shake, "tagFilter", "Player");
				Engine.Set(shake, "decayRate", 2f);
			});
			// The camera's local offset is zero before any shake, so any non-zero local position
			// counts as shaking.
			Assert.Equal(Vector3.zero, camera.CachedTransform.localPosition);

			EngineHost.HoldKey(KeyCode.W);
			Engine.RunUntil(() => camera.CachedTransform.localPosition != Vector3.zero, 3f, "shaking");
			EngineHost.ReleaseKey(KeyCode.W);

			Engine.RunUntil(() => camera.CachedTransform.localPosition == Vector3.zero, 1f, "shake over");
		}
	
		[Fact]
		public void FollowsTheFlightRollingIntoTurns()
		{
			PlayerRig.Fresh();
			Engine.Build(() =>
			{
				// A floor 2000 across and a start 200 units up give the player time to fall and
				// then take flight.
				IntroCaveScene.Floor(null, 0f, 2000f);
				player = PlayerPrefab.BuildPlayer(new Vector3(0f, 200f, 0f));
				camera = PlayerPrefab.BuildCamera(player.transform);
			});
			HostPadDevice pad = InControlHost.AttachPad(InputDeviceStyle.XboxOne);
			Engine.RunUntil(() => player.IsInState("Freefalling"), 2f, "falling");
			// Action1 while freefalling starts flight, and the camera moves to its Bird state.
			pad.Press(InputControlType.Action1);
			Engine.RunUntil(() => camera.IsInState("Bird") && player.IsInState("Flying"), 1f, "flight camera");

			pad.Hold(InputControlType.LeftStickRight);
			Engine.Run(1.5f);
			// Holding right must roll ZTilt by more than a degree, and the camera transform's z
			// angle must match that tilt within a degree.
			Assert.True(Mathf.Abs(camera.ZTilt) > 1f, "roll " + camera.ZTilt);
			Assert.True(Mathf.Abs(Mathf.DeltaAngle(camera.CachedTransform.eulerAngles.z, camera.ZTilt)) < 1f, "camera roll " + camera.CachedTransform.eulerAngles.z);
			Assert.InRange(Vector3.Distance(camera.Position, player.transform.position), 4f, 15f);
			pad.Release(InputControlType.LeftStickRight);
		}
	}
}
