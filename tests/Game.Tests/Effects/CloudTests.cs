using DarkTonic.MasterAudio;
using Host;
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
			PlayerRig.Fresh();
			AudioMixer mixer = AudioContent.MainMixer;
			CameraController camera = null;
			GameObject cloud = null;
			Engine.Build(() =>
			{
				NpcRig.Sounds();
				IntroCaveScene.Floor(null, 0f, 100f);
				camera = PlayerPrefab.BuildCamera(PlayerPrefab.BuildPlayer(new Vector3(0f, 0.85f, 0f)).transform);
				// A small cloud, high above: a volume on the clouds' layer, which the bird flies through.
				cloud = IntroCaveScene.TriggerVolume(null, "Cloud", new Vector3(0, 50, 0), new Vector3(4, 2, 4));
				cloud.layer = PlayerPrefab.CloudLayer;
			});
			// The cloud is 50 units up, clear of the camera, so this first second runs in the
			// Standard snapshot.
			Engine.Run(1f);
			CloudFX clouds = camera.GetComponent<CloudFX>();
			Assert.Equal("Standard", EngineHost.GetCurrentSnapshot(mixer).name);
			Assert.DoesNotContain("sfx_WAV_wind_clouds_enter", MasterAudioHost.PlayedSounds);

			// The camera (behind the player) comes into the cloud.
			cloud.transform.position = camera.transform.position;
			// A single frame is enough to switch the snapshot and play the enter sounds. The
			// screen effect fades in over time.
			EngineHost.Step();
			Assert.Equal("InCloud", EngineHost.GetCurrentSnapshot(mixer).name);
			Assert.Contains("sfx_WAV_wind_clouds_enter", MasterAudioHost.PlayedSounds);
			Assert.Contains("sfx_WAV_ambience_wind_extraInsideCloud", MasterAudioHost.PlayedSounds);
			Engine.Run(1f);
			float inside = clouds.intensity;
			Assert.True(inside > 0f);

			// The cloud is only 2 tall, so 20 units above the camera puts the camera well outside
			// it.
			cloud.transform.position = camera.transform.position + new Vector3(0, 20, 0);
			EngineHost.Step();
			Assert.Equal("Standard", EngineHost.GetCurrentSnapshot(mixer).name);
			Assert.Contains("sfx_WAV_wind_clouds_exit", MasterAudioHost.PlayedSounds);
			// Half a second after leaving, the intensity has fallen but need not be zero.
			Engine.Run(0.5f);
			Assert.True(clouds.intensity < inside);
		}
	}
}
