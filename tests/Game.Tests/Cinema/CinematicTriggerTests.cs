using Host;
using Quests;
using UnityEngine;
using UnityEngine.Audio;
using WellFired;
using Xunit;

namespace Game.Tests.Cinematics
{
	public class CinematicTriggerTests
	{
		[Fact]
		public void EnteringTheTriggerPlaysTheSequenceFiresItsEventsAndSetsTheQuestAtItsEnd()
		{
			Engine.Fresh();
			// The quest starts undiscovered, so its change to Completed at the end of the sequence
			// can be told apart.
			NpcRig.Quests("ShrineSeen");

			CameraController camera = null;
			Player player = null;
			USSequencer sequence = null;
			Animator doorAnimator = null;
			CinematicTrigger trigger = null;
			Engine.Build(() =>
			{
				player = NpcRig.Player(Vector3.zero);
				camera = NpcRig.Camera(player.transform);
				// The session's interface asks the game for its pause handler, which a cinema pauses through.
				IPausable lite;
				PauseHandler.Instance.GetPausable(PauseHandler.PauseType.Lite, out lite);

				Door door = new GameObject("Door").AddComponent<Door>();
				doorAnimator = door.gameObject.AddComponent<Animator>();
				Engine.Set(door, "openTrigger", MenuParts.Trigger(doorAnimator, "Open"));

				USDoorOpenClose openDoor = NpcRig.Event<USDoorOpenClose>(1f);
				Engine.Set(openDoor, "door", door);
				Engine.Set(openDoor, "open", true);
				USFadeMixerParam fade = NpcRig.Event<USFadeMixerParam>(1f, 1f);
				Engine.Set(fade, "parameterName", AudioContent.FadableVolume);
				Engine.Set(fade, "start", -80f);
				Engine.Set(fade, "end", 0f);
				sequence = NpcRig.Sequence("ShrineSequence", 3f, openDoor, fade);

				CinemaPlayer cinemaPlayer = new GameObject("ShrineCinema").AddComponent<CinemaPlayer>();
				Engine.Set(cinemaPlayer, "sequence", sequence);
				Engine.Set(cinemaPlayer, "fadeIn", false);
				cinemaPlayer.QuestReference.Mode = QuestReference.QuestMode.QuestAction;
				cinemaPlayer.QuestReference.QuestName = "ShrineSeen";

				trigger = NpcRig.TriggerBox<CinematicTrigger>("ShrineTrigger", new Vector3(5, 0, 0), new Vector3(4, 4, 4));
				Engine.Set(trigger, "cinemaPlayer", cinemaPlayer);
				Engine.Set(trigger, "disableOnPlay", true);
			});
			AudioMixer mixer = AudioContent.MainMixer;
			// The fadable volume starts at the fade's own start of -80, so any rise shows that the
			// fade has begun.
			mixer.SetFloat(AudioContent.FadableVolume, -80f);
			Engine.Run(0.1f);
			Assert.True(QuestManager.IsQuest("ShrineSeen", Quest.QuestStatus.Undiscovered));

			NpcRig.Walk(player, new Vector3(5, 0, 0));
			// No engine time has run yet: entering the trigger starts the cinema at once, turns
			// off the camera and player, hides the model and disables the trigger itself.
			Assert.True(global::Cinema.IsPlaying);
			Assert.True(sequence.IsPlaying);
			Assert.False(camera.Camera.enabled);
			Assert.False(player.enabled);
			Assert.False(player.MovementAllowed);
			Assert.False(player.HumanFormSet.ModelReference.GetComponent<Renderer>().enabled);
			Assert.False(trigger.enabled);
			Engine.Run(0.1f);
			// The audio listener is switched off only after a frame has run.
			Assert.False(MainAudioListener.Instance.Listener.enabled);

			// The limits follow the events' times: the door at 1 s, the fade from 1 s, and the end
			// of the 3 s sequence.
			Engine.RunUntil(() => doorAnimator.GetBool("Open"), 1.5f, "the door event fired");
			Engine.RunUntil(() => Volume(mixer) > -80f, 0.5f, "the mixer fade began");
			Assert.True(global::Cinema.IsPlaying);

			Engine.RunUntil(() => !global::Cinema.IsPlaying, 2f, "the sequence ended");
			// By the end the fade has reached its end value of 0, to one decimal, and everything
			// the cinema turned off is back on.
			Assert.Equal(0f, Volume(mixer), 1);
			Assert.True(camera.Camera.enabled);
			Assert.True(MainAudioListener.Instance.Listener.enabled);
			Assert.True(player.enabled);
			Assert.True(player.MovementAllowed);
			Assert.True(player.HumanFormSet.ModelReference.GetComponent<Renderer>().enabled);
			// The QuestAction mode on the cinema player completes the quest when the sequence
			// ends.
			Assert.True(QuestManager.IsQuest("ShrineSeen", Quest.QuestStatus.Completed));
		}

		private static float Volume(AudioMixer mixer)
		{
			float value;
			mixer.GetFloat(AudioContent.FadableVolume, out value);
			return value;
		}
	}
}
