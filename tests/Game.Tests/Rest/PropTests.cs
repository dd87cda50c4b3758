using DarkTonic.MasterAudio;
using Host;
using UnityEngine;
using Xunit;

namespace Game.Tests.Rest
{
	public class PropTests
	{
		[Fact]
		public void DrawBridgeOpensClosesAndTogglesWithItsCollider()
		{
			Engine.Fresh();
			DrawBridge bridge = null;
			Animator animator = null;
			BoxCollider deck = null;
			Engine.Build(() =>
			{
				GameObject go = new GameObject("DrawBridge");
				animator = go.AddComponent<Animator>();
				deck = go.AddComponent<BoxCollider>();
				bridge = go.AddComponent<DrawBridge>();
				Engine.Set(bridge, "openTrigger", MenuParts.Trigger(animator, "Open"));
				Engine.Set(bridge, "closeTrigger", MenuParts.Trigger(animator, "Close"));
				Engine.Set(bridge, "bridgeCollider", deck);
			});
			// The bridge starts closed, so the deck collider is off.
			Assert.False(deck.enabled);

			bridge.Toggle();
			Assert.True(animator.GetBool("Open"));
			Assert.True(deck.enabled);
			animator.ResetTrigger("Open");
			bridge.Open();
			// Opening a bridge that is already open does not set the trigger again.
			Assert.False(animator.GetBool("Open"));

			bridge.Toggle();
			Assert.True(animator.GetBool("Close"));
			Assert.False(animator.GetBool("Open"));
			Assert.False(deck.enabled);

			animator.ResetTrigger("Close");
			bridge.Close();
			// Closing a closed bridge does nothing unless Close is told to force it.
			Assert.False(animator.GetBool("Close"));
			bridge.Close(true);
			Assert.True(animator.GetBool("Close"));
		}

		[Fact]
		public void SpinBridgeTurnsBetweenItsModesWithTheirTriggersAndSound()
		{
			Engine.Fresh();
			DayNightSpinBridge bridge = null;
			Animator animator = null;
			Engine.Build(() =>
			{
				NpcRig.Sounds("sfx_WAV_westTemple_bridgeTurn");
				GameObject go = new GameObject("SpinBridge");
				animator = go.AddComponent<Animator>();
				bridge = go.AddComponent<DayNightSpinBridge>();
				Engine.Set(bridge, "vTrigger", MenuParts.Trigger(animator, "V"));
				Engine.Set(bridge, "hTrigger", MenuParts.Trigger(animator, "H"));
			});
			// The bridge starts in mode H.
			Assert.Equal(DayNightSpinBridge.Mode.H, bridge.CurrentMode);

			bridge.Spin();
			Assert.Equal(DayNightSpinBridge.Mode.V, bridge.CurrentMode);
			Assert.True(animator.GetBool("V"));
			bridge.SpinToV();
			// SpinToV on a bridge already in V plays no sound, so only the first spin has played
			// one.
			Assert.Single(MasterAudioHost.PlayedSounds);

			bridge.Spin();
			Assert.Equal(DayNightSpinBridge.Mode.H, bridge.CurrentMode);
			Assert.True(animator.GetBool("H"));
			Assert.Equal(new[] { "sfx_WAV_westTemple_bridgeTurn", "sfx_WAV_westTemple_bridgeTurn" }, MasterAudioHost.PlayedSounds);
		}

		[Fact]
		public void RotatorsAndMoversTurnAndMoveBySpeedOverTime()
		{
			Engine.Fresh();
			simpleRotation spinner = null;
			Rotate turner = null;
			MoveObject mover = null;
			Engine.Build(() =>
			{
				spinner = new GameObject("Spinner").AddComponent<simpleRotation>();
				spinner.rotationSpeedY = 45f;
				spinner.rotationSpeedZ = 10f;
				turner = new GameObject("Turner").AddComponent<Rotate>();
				turner.speed = 30f;
				GameObject parent = new GameObject("Carrier");
				parent.transform.rotation = Quaternion.Euler(0f, 90f, 0f);
				mover = new GameObject("Mover").AddComponent<MoveObject>();
				mover.transform.SetParent(parent.transform, false);
				mover.direction = new Vector3(0f, 0f, 4f);
				mover.speed = 2f;
				mover.isDirectionLocal = true;
			});

			Engine.Run(2f);

			// After 2 seconds: 45 * 2 = 90 degrees about y and 10 * 2 = 20 degrees about z, and
			// the turner reaches 30 * 2 = 60.
			Assert.Equal(90f, spinner.transform.localEulerAngles.y, 2);
			Assert.Equal(20f, spinner.transform.localEulerAngles.z, 2);
			Assert.Equal(60f, turner.transform.eulerAngles.y, 2);
			// The mover covers speed times time, 2 * 2 = 4 units along the direction, whatever the
			// direction's length.
			Assert.Equal(4f, mover.transform.localPosition.z, 3);
			// The carrier is turned 90 degrees about y, so local +z is world +x.
			Assert.Equal(4f, mover.transform.position.x, 3);
		}

		[Fact]
		public void BridgeRotatorLevelsTheBridgeOnceBothPillarsMatchTheirTemplates()
		{
			Engine.Fresh();
			BridgeRotator rotator = null;
			Engine.Build(() =>
			{
				rotator = new GameObject("Bridge").AddComponent<BridgeRotator>();
				rotator.transform.eulerAngles = new Vector3(0f, 45f, 0f);
				rotator.pillar01 = new GameObject("Pillar01");
				rotator.pillar02 = new GameObject("Pillar02");
				rotator.rotationTemplate01 = new GameObject("Template01");
				rotator.rotationTemplate02 = new GameObject("Template02");
				rotator.rotationTemplate01.transform.eulerAngles = new Vector3(0f, 90f, 0f);
				rotator.rotationTemplate02.transform.eulerAngles = new Vector3(0f, 180f, 0f);
			});

			rotator.pillar01.transform.eulerAngles = new Vector3(0f, 90f, 0f);
			EngineHost.Step(2);
			// With only one pillar matching its template, the bridge stays at 45 degrees.
			Assert.Equal(45f, rotator.transform.eulerAngles.y, 2);

			rotator.pillar02.transform.eulerAngles = new Vector3(0f, 180f, 0f);
			EngineHost.Step();
			// Once both pillars match, the bridge is levelled to 0.
			Assert.Equal(0f, rotator.transform.eulerAngles.y, 2);
			rotator.transform.eulerAngles = new Vector3(0f, 45f, 0f);
			EngineHost.Step();
			// The levelling happens only once. Turned back to 45 with both pillars still matching,
			// the bridge stays there.
			Assert.Equal(45f, rotator.transform.eulerAngles.y, 2);
		}

		[Fact]
		public void SliderDrivenPropsFollowTheSlidersValue()
		{
			Engine.Fresh();
			DayNightPiston piston = null;
			RotateStair1 stepped = null;
			RotateStair1 set = null;
			var slider = new ValueSliderUnityEvent();
			Engine.Build(() =>
			{
				piston = new GameObject("Piston").AddComponent<DayNightPiston>();
				Engine.Set(piston, "basePosition", new Vector3(0f, 1f, 0f));
				Engine.Set(piston, "maxPosition", new Vector3(0f, 5f, 0f));
				stepped = new GameObject("Stair").AddComponent<RotateStair1>();
				stepped.rotSpeedX = 0f;
				stepped.rotSpeedY = 90f;
				stepped.rotSpeedZ = 0f;
				set = new GameObject("Stair").AddComponent<RotateStair1>();
				set.transform.rotation = Quaternion.Euler(0f, 10f, 0f);
				set.setValue = true;
				set.rotSpeedX = 0f;
				set.rotSpeedY = 90f;
				set.rotSpeedZ = 0f;
			});
			slider.AddListener(piston.Input);
			slider.AddListener(stepped.OnInteracted);
			slider.AddListener(set.OnInteracted);
			// The listeners are added after the build, and one step runs before the first value is
			// sent.
			EngineHost.Step();

			slider.Invoke(new ValueSliderEventArgs(null, 0.25f));
			slider.Invoke(new ValueSliderEventArgs(null, 0.25f));
			// The piston maps the value onto its range and does not add it up: 1 + 0.25 * (5 - 1)
			// = 2, even after two sends.
			Assert.Equal(2f, piston.transform.localPosition.y, 3);
			// The stepped stair adds each value: 0.25 * 90 twice makes 45 degrees.
			Assert.Equal(45f, stepped.transform.eulerAngles.y, 2);
			// With setValue, the stair is set from its start rather than stepped: 10 + 0.25 * 90 =
			// 32.5.
			Assert.Equal(32.5f, set.transform.eulerAngles.y, 2);

			slider.Invoke(new ValueSliderEventArgs(null, 1f));
			Assert.Equal(5f, piston.transform.localPosition.y, 3);
			// 45 + 1 * 90 = 135 for the stepped stair, and 10 + 90 = 100 for the set one.
			Assert.Equal(135f, stepped.transform.eulerAngles.y, 2);
			Assert.Equal(100f, set.transform.eulerAngles.y, 2);
		}
	}
}
