using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;
using Xunit;

namespace Game.Tests.Audio
{
	public class MixerTriggerTests
	{
		[Fact]
		public void TheSnapshotTriggerChangesTheMixerWhenThePlayerEnters()
		{
			Engine.Fresh();
			AudioMixer mixer = NpcRig.Mixer(new[] { "Standard", "Cave" });
			Player player = null;
			Engine.Build(() =>
			{
				Engine.Set(new GameObject("MixerManager").AddComponent<MixerManager>(), "mixer", mixer);
				TransitionToSnapshot trigger = NpcRig.TriggerBox<TransitionToSnapshot>("CaveMouth", new Vector3(5, 0, 0), new Vector3(4, 4, 4));
				Engine.Set(trigger, "snapShot", mixer.FindSnapshot("Cave"));
				Engine.Set(trigger, "transitionTime", 1f);
				player = NpcRig.Player(Vector3.zero);
			});
			Engine.Run(0.1f);
			Assert.Equal("Standard", EngineHost.GetCurrentSnapshot(mixer).name);

			NpcRig.Walk(player, new Vector3(5, 0, 0));
			Assert.Equal("Cave", EngineHost.GetCurrentSnapshot(mixer).name);
		}

		[Fact]
		public void TheParameterTriggerLerpsItsParametersWhenThePlayerEnters()
		{
			Engine.Fresh();
			AudioMixer mixer = NpcRig.Mixer(new[] { "Standard" }, "WindVolume", "DroneVolume");
			Player player = null;
			Engine.Build(() =>
			{
				SetMixerParam trigger = NpcRig.TriggerBox<SetMixerParam>("Valley", new Vector3(5, 0, 0), new Vector3(4, 4, 4));
				Engine.Set(trigger, "mixer", mixer);
				Engine.Set(trigger, "paramNames", new List<string> { "WindVolume", "DroneVolume" });
				Engine.Set(trigger, "paramValues", new List<float> { -20f, 0f });
				Engine.Set(trigger, "lerpTime", 1f);
				player = NpcRig.Player(Vector3.zero);
			});
			mixer.SetFloat("DroneVolume", -40f);
			Engine.Run(0.1f);

			NpcRig.Walk(player, new Vector3(5, 0, 0));
			Engine.Run(0.5f);
			float wind = Value(mixer, "WindVolume");
			float drone = Value(mixer, "DroneVolume");
			Assert.InRange(wind, -19f, -1f);
			Assert.InRange(drone, -39f, -1f);

			Engine.Run(0.6f);
			Assert.Equal(-20f, Value(mixer, "WindVolume"), 2);
			Assert.Equal(0f, Value(mixer, "DroneVolume"), 2);
		}

		private static float Value(AudioMixer mixer, string parameter)
		{
			float value;
			mixer.GetFloat(parameter, out value);
			return value;
		}
	}
}
