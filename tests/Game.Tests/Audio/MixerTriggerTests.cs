using System.Collections.Generic;
using Host;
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
			AudioContent.Register();
			AudioMixer mixer = AudioContent.MainMixer;
			Player player = null;
			Engine.Build(() =>
			{
				PreloadScene.BuildMixerManager();
				TransitionToSnapshot trigger = NpcRig.TriggerBox<TransitionToSnapshot>("Cloud", new Vector3(5, 0, 0), new Vector3(4, 4, 4));
				Engine.Set(trigger, "snapShot", mixer.FindSnapshot("InCloud"));
				Engine.Set(trigger, "transitionTime", 1f);
				player = NpcRig.Player(Vector3.zero);
			});
			Engine.Run(0.1f);
			Assert.Equal("Standard", EngineHost.GetCurrentSnapshot(mixer).name);

			NpcRig.Walk(player, new Vector3(5, 0, 0));
			// No engine time is run here: the current snapshot switches on entry, though the
			// transition is given a second.
			Assert.Equal("InCloud", EngineHost.GetCurrentSnapshot(mixer).name);
		}

		[Fact]
		public void TheParameterTriggerLerpsItsParametersWhenThePlayerEnters()
		{
			Engine.Fresh();
			AudioContent.Register();
			AudioMixer mixer = AudioContent.MainMixer;
			Player player = null;
			Engine.Build(() =>
			{
				SetMixerParam trigger = NpcRig.TriggerBox<SetMixerParam>("Valley", new Vector3(5, 0, 0), new Vector3(4, 4, 4));
				Engine.Set(trigger, "mixer", mixer);
				Engine.Set(trigger, "paramNames", new List<string> { AudioContent.MusicVolume, AudioContent.AmbienceVolume });
				Engine.Set(trigger, "paramValues", new List<float> { -20f, 0f });
				Engine.Set(trigger, "lerpTime", 1f);
				player = NpcRig.Player(Vector3.zero);
			});
			// Ambience starts at -40 so that it has a distance to cover. Halfway through the 1 s
			// lerp, each parameter must have left its start but not reached its target.
			mixer.SetFloat(AudioContent.AmbienceVolume, -40f);
			Engine.Run(0.1f);

			NpcRig.Walk(player, new Vector3(5, 0, 0));
			Engine.Run(0.5f);
			float music = Value(mixer, AudioContent.MusicVolume);
			float ambience = Value(mixer, AudioContent.AmbienceVolume);
			Assert.InRange(music, -19f, -1f);
			Assert.InRange(ambience, -39f, -1f);

			// 0.5 s plus 0.6 s passes the 1 s lerp, so both values must now sit on their targets,
			// to two decimals.
			Engine.Run(0.6f);
			Assert.Equal(-20f, Value(mixer, AudioContent.MusicVolume), 2);
			Assert.Equal(0f, Value(mixer, AudioContent.AmbienceVolume), 2);
		}

		private static float Value(AudioMixer mixer, string parameter)
		{
			float value;
			mixer.GetFloat(parameter, out value);
			return value;
		}
	}
}
