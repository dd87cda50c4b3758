using Host;
using UnityEngine;
using UnityEngine.Audio;
using WellFired;
using Xunit;

namespace Game.Tests.Cinematics
{
	public class SequenceEventTests
	{
		private static RendererMaterial Glow(string name)
		{
			MeshRenderer renderer = new GameObject(name).AddComponent<MeshRenderer>();
			// A single material slot gives the glow a material to write _EmissionColor into.
			renderer.sharedMaterials = new[] { new Material((Shader)null) };
			RendererMaterial material = new RendererMaterial();
			Engine.Set(material, "renderer", renderer);
			return material;
		}

		private static Color Emission(RendererMaterial material)
		{
			return material.GetMaterial().GetColor("_EmissionColor");
		}

		private static bool Near(Color expected, Color actual)
		{
			return Mathf.Abs(expected.r - actual.r) < 0.01f && Mathf.Abs(expected.g - actual.g) < 0.01f
				&& Mathf.Abs(expected.b - actual.b) < 0.01f && Mathf.Abs(expected.a - actual.a) < 0.01f;
		}

		[Fact]
		public void ARiftStoneABellTheMixerAndTheScreenFadeFollowTheSequencesTimes()
		{
			// The player rig's fresh engine also forgets the screen fade the last run left behind.
			PlayerRig.Fresh();
			AudioMixer mixer = AudioContent.MainMixer;
			// Starting the music at -80 makes the 0 read at 1.1 s prove that the fade event raised
			// it.
			mixer.SetFloat("MusicVolume", -80f);
			RendererMaterial stoneGlow = null, bellGlow = null;
			BaseBell bell = null;
			int rang = 0, stopped = 0;
			USSequencer sequence = null;
			Engine.Build(() =>
			{
				RiftStone stone = new GameObject("RiftStone").AddComponent<RiftStone>();
				stoneGlow = Glow("StoneMesh");
				Engine.Set(stone, "glowMaterial", stoneGlow);
				Engine.Set(stone, "glowColor", Color.cyan);
				Engine.Set(stone, "glowFadeTime", 0.5f);
				bell = new GameObject("Bell").AddComponent<BaseBell>();
				bellGlow = Glow("BellMesh");
				Engine.Set(bell, "glowMaterial", bellGlow);
				Engine.Set(bell, "glowColor", Color.yellow);
				Engine.Set(bell, "glowFadeTime", 0.2f);

				USActivateRiftStone light = NpcRig.Event<USActivateRiftStone>(0.5f);
				Engine.Set(light, "riftStone", stone);
				USBellStartRinging ring = NpcRig.Event<USBellStartRinging>(1.5f);
				Engine.Set(ring, "bell", bell);
				USBellStopRinging silence = NpcRig.Event<USBellStopRinging>(2.2f);
				Engine.Set(silence, "bell", bell);
				USFadeMixerVolume music = NpcRig.Event<USFadeMixerVolume>(0f, 1f);
				Engine.Set(music, "parameterName", "MusicVolume");
				Engine.Set(music, "start", 0.0001f);
				Engine.Set(music, "end", 1f);
				USFadeCameraController fade = NpcRig.Event<USFadeCameraController>(2.5f, 0.4f);
				fade.fadeDirection = USFadeCameraController.Direction.To;
				// The sequence runs 3.5 s. The stone lights at 0.5, the bell rings at 1.5 and
				// stops at 2.2, the music fades over 0 to 1, and the screen fades over 2.5 to 2.9.
				sequence = NpcRig.Sequence("RiftSequence", 3.5f, light, ring, silence, music, fade);
			});
			bell.OnStartedRinging += () => rang++;
			bell.OnStoppedRinging += () => stopped++;
			Assert.True(bell.Activated);

			global::Cinema.StartCinematic(sequence);
			// At 0.45 s the stone's event at 0.5 has not fired, so there is no glow and no ring
			// yet.
			Engine.Run(0.45f);
			Assert.Equal(Color.clear, Emission(stoneGlow));
			Assert.Equal(0, rang);
			// At 1.1 s the stone's 0.5 s glow fade, ending at 1.0, is complete, and so is the
			// music's 1 s fade.
			Engine.Run(0.65f);
			Assert.True(Near(Color.cyan, Emission(stoneGlow)));
			float volume;
			mixer.GetFloat("MusicVolume", out volume);
			Assert.Equal(0f, volume, 1);

			// At 1.6 s the ring event at 1.5 has fired exactly once.
			Engine.Run(0.5f);
			Assert.Equal(1, rang);
			// At 1.9 s the bell's 0.2 s glow from 1.5 has been full since 1.7.
			Engine.Run(0.3f);
			Assert.True(Near(Color.yellow, Emission(bellGlow)));
			// At 2.4 s it stopped at 2.2 and its glow faded out by 2.4. The screen fade only
			// starts at 2.5.
			Engine.Run(0.5f);
			Assert.Equal(1, stopped);
			Assert.True(Near(Color.clear, Emission(bellGlow)));
			Assert.False(ScreenFade.MainFadeIsFaded());

			// At 3.0 s the 0.4 s fade from 2.5 ended at 2.9, and the sequence still has half a
			// second left.
			Engine.Run(0.6f);
			Assert.True(ScreenFade.MainFadeIsFaded());
			Engine.RunUntil(() => !global::Cinema.IsPlaying, 1f, "the sequence ended");
		}
	}
}
