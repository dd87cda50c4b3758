using Host;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using WellFired;
using Xunit;

namespace Game.Tests.Cinematics
{
	public class IntroTests
	{
		[Fact]
		public void TheIntroKeepsThePlayerHiddenForItsDialogueThenFadesInAndPlaysItsSequence()
		{
			PlayerRig.Fresh();
			PlayerRig.Quests();
			PlayerRig.Levels();
			DialoguerDialogues dialogue = NpcRig.Dialogue("");
			AudioMixer mixer = AudioContent.MainMixer;
			mixer.SetFloat("MasterVolume", -80f);
			Intro intro = null;
			USSequencer sequence = null;
			EngineHost.RegisterScene("IntroCave", scene =>
			{
				PlayerRig.Ground(Vector3.zero, new Vector3(400f, 1f, 400f));
				GameObject go = new GameObject("Intro");
				FadeMixerVolume fade = go.AddComponent<FadeMixerVolume>();
				Engine.Set(fade, "parameterName", "MasterVolume");
				Engine.Set(fade, "start", 0.0001f);
				Engine.Set(fade, "end", 1f);
				Engine.Set(fade, "Duration", 1f);
				sequence = NpcRig.Sequence("IntroSequence", 2f);
				CinemaPlayer cinema = go.AddComponent<CinemaPlayer>();
				Engine.Set(cinema, "sequence", sequence);
				Engine.Set(cinema, "fadeIn", false);
				intro = go.AddComponent<Intro>();
				Engine.Set(intro, "dialogue", dialogue);
				Engine.Set(intro, "cinemaPlayer", cinema);
			});

			global::Player player = null;
			CameraController camera = null;
			Engine.Build(() =>
			{
				PlayerRig.Ground(Vector3.zero, new Vector3(400f, 1f, 400f));
				player = PlayerPrefab.BuildPlayer(new Vector3(0f, 0.85f, 0f));
				camera = PlayerPrefab.BuildCamera(player.transform);
				GameObject listener = new GameObject("_MainAudioListener");
				listener.AddComponent<AudioListener>();
				listener.AddComponent<MainAudioListener>();
			});
			Engine.RunUntil(() => player.IsInState("Grounded") && player.IsGrounded(), 2f, "player grounded");
			bool talking = false;
			Dialoguer.events.onStarted += () => talking = true;

			// A new game: the first level loads.
			Teleporter teleporter = Teleporter.Instance;
			teleporter.SetSpawnPoint(new SpawnPoint("introStart", new Vector3(5f, 3f, 0f), Quaternion.identity, "IntroCave"));
			teleporter.LoadLevel(true, 0.5f);
			Engine.RunUntil(() => talking, 10f, "the intro dialogue");
			Assert.Equal("IntroCave", SceneManager.GetActiveScene().name);
			Assert.False(teleporter.UnfreezePlayerOnLoad);
			Assert.False(player.enabled);
			Assert.False(player.MovementAllowed);
			Assert.False(player.HumanFormSet.ModelReference.GetComponent<Renderer>().enabled);
			Assert.False(camera.enabled);
			Assert.True(Vector3.Distance(camera.Position, player.transform.position) > 0.1f);
			float volume;
			mixer.GetFloat("MasterVolume", out volume);
			Assert.Equal(0f, volume, 1);

			Dialoguer.ContinueDialogue();
			Assert.True(global::Cinema.IsPlaying);
			Assert.True(sequence.IsPlaying);

			Engine.RunUntil(() => !global::Cinema.IsPlaying, 3f, "the intro sequence ended");
			EngineHost.Step();
			Assert.True(intro == null);
			Assert.True(teleporter.UnfreezePlayerOnLoad);
			Assert.True(player.enabled);
			Assert.True(player.MovementAllowed);
			Assert.True(player.HumanFormSet.ModelReference.GetComponent<Renderer>().enabled);
		}
	}
}
