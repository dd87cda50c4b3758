using UnityEngine;
using Xunit;
using Host;

namespace Game.Tests.Rest
{
	/// <summary>
	/// Walks the player into a trigger volume and checks that event-driven and trigger-driven
	/// toggles each switch their targets the number of times the asserts expect.
	/// </summary>
	public class ToggleTests
	{
		private static GameObject Target(string name, bool active)
		{
			GameObject go = new GameObject(name);
			go.SetActive(active);
			return go;
		}

		[Fact]
		public void EventTogglesFlipWhatTheyNameAtOnceOrAfterTheirDelay()
		{
			Engine.Fresh();
			ToggleActivity now = null;
			DelayedToggleActivity delayed = null;
			EnableDisable later = null;
			GameObject a = null, b = null, c = null, d = null;
			Engine.Build(() =>
			{
				a = Target("A", true);
				b = Target("B", false);
				c = Target("C", true);
				d = Target("D", false);
				GameObject host = new GameObject("Toggles");
				now = host.AddComponent<ToggleActivity>();
				now.objectList = new[] { a, b };
				delayed = host.AddComponent<DelayedToggleActivity>();
				delayed.objectList = new[] { c };
				// With a 1-second delay, c must still be on at 0.9 s and off by 1.1 s.
				Engine.Set(delayed, "delay", 1f);
				later = host.AddComponent<EnableDisable>();
				later.Targets.Add(d);
			});

			now.Toggle();
			Assert.False(a.activeSelf);
			Assert.True(b.activeSelf);

			delayed.ToggleActivity();
			later.toggleOnOff();
			// EnableDisable acts later than the 1-second delay here: d is still off at 1.1 s and
			// on by 1.8 s.
			Engine.Run(0.9f);
			Assert.True(c.activeSelf);
			Assert.False(d.activeSelf);
			Engine.Run(0.2f);
			Assert.False(c.activeSelf);
			Assert.False(d.activeSelf);
			Engine.Run(0.7f);
			Assert.True(d.activeSelf);
		}

		[Fact]
		public void TriggerTogglesSwitchWhatTheyNameWhenThePlayerWalksIn()
		{
			Engine.Fresh();
			CharacterController walker = null;
			GameObject flipped = null, once = null;
			Rigidbody mover = null;
			Engine.Build(() =>
			{
				GameObject player = new GameObject("Player");
				player.tag = "Player";
				walker = player.AddComponent<CharacterController>();

				flipped = Target("Flipped", true);
				once = Target("Once", false);
				mover = new GameObject("Mover").AddComponent<Rigidbody>();
				mover.isKinematic = true;

				GameObject zone = IntroCaveScene.TriggerVolume(null, "Zone", new Vector3(0f, 0f, 5f), new Vector3(4f, 4f, 2f));
				zone.AddComponent<triggerToggleActivity>().objectList = new[] { flipped };
				zone.AddComponent<ToggleEnable>().Targets.Add(once);
				toggleKinematic kinematic = zone.AddComponent<toggleKinematic>();
				kinematic.tag = "Player";
				kinematic.movers = new[] { mover };
			});
			// One step before the walk, so entering the zone happens on a later step than the
			// build.
			EngineHost.Step();

			walker.Move(new Vector3(0f, 0f, 5f));
			EngineHost.Step();
			Assert.False(flipped.activeSelf);
			Assert.True(once.activeSelf);
			Assert.False(mover.isKinematic);

			// The player goes out to z 10, past the zone's far side at 6, then back to 5 to enter
			// it again. flipped switches back on; the ToggleEnable target does not switch off.
			walker.Move(new Vector3(0f, 0f, 5f));
			EngineHost.Step();
			walker.Move(new Vector3(0f, 0f, -5f));
			EngineHost.Step();
			Assert.True(flipped.activeSelf);
			Assert.True(once.activeSelf);
		}
	}
}
