using DarkTonic.MasterAudio;
using UnityEngine;
using UnityEngine.Audio;
using Xunit;

namespace Game.Tests.Effects
{
	public class CloudTests
	{
		[Fact]
		public void FlyingThroughACloudSwitchesTheMixerAndTheWindAndFadesTheScreenEffectIn()
		{
			Engine.Fresh();
			AudioMixer mixer = NpcRig.Mixer(new[] { "Standard", "InCloud" });
			CloudFX clouds = null;
			Engine.Build(() =>
			{
				Engine.Set(new GameObject("MixerManager").AddComponent<MixerManager>(), "mixer", mixer);
				NpcRig.Sounds("sfx_WAV_wind_clouds_enter", "sfx_WAV_ambience_wind_extraInsideCloud", "sfx_WAV_wind_clouds_exit");
				GameObject cloud = new GameObject("Cloud");
				cloud.transform.position = new Vector3(0, 50, 0);
				cloud.AddComponent<BoxCollider>().size = new Vector3(20, 10, 20);
				GameObject camera = new GameObject("Camera");
				camera.transform.position = new Vector3(0, 30, 0);
				clouds = camera.AddComponent<CloudFX>();
				clouds.mainLight = new GameObject("Sun").AddComponent<Light>();
			});
			Engine.Run(0.1f);
			Assert.Equal("Standard", EngineHost.GetCurrentSnapshot(mixer).name);
			Assert.Empty(MasterAudioHost.PlayedSounds);

			clouds.transform.position = new Vector3(0, 50, 0);
			EngineHost.Step();
			Assert.Equal("InCloud", EngineHost.GetCurrentSnapshot(mixer).name);
			Assert.Contains("sfx_WAV_wind_clouds_enter", MasterAudioHost.PlayedSounds);
			Assert.Contains("sfx_WAV_ambience_wind_extraInsideCloud", MasterAudioHost.PlayedSounds);
			Engine.Run(1f);
			float inside = clouds.intensity;
			Assert.True(inside > 0f);

			clouds.transform.position = new Vector3(0, 70, 0);
			EngineHost.Step();
			Assert.Equal("Standard", EngineHost.GetCurrentSnapshot(mixer).name);
			Assert.Contains("sfx_WAV_wind_clouds_exit", MasterAudioHost.PlayedSounds);
			Engine.Run(0.5f);
			Assert.True(clouds.intensity < inside);
		}
	}
}
