/*
 * Runs the new game's intro through the engine host. It first waits for the intro's dialogue and
 * checks that the player, its model's renderer and the camera are held off, with the camera away
 * from the player and no cinema playing. It then reads the line on and checks that the sequence
 * plays with the Move tutorial not yet running. When the sequence ends, it checks that the intro
 * object is gone, the player is free and that tutorial runs.
 */
using Host;
using UnityEngine;
using WellFired;
using Xunit;

namespace Game.Tests.Cinematics
{
	public class IntroTests
	{
		[Fact]
		public void TheIntroKeepsThePlayerHiddenForItsDialogueThenFadesInAndPlaysItsSequence()
		{
			// The change sets the fadable volume to -80 before the game starts, so reading 0 at
			// the dialogue shows it was raised again.
			using (MenusRig.NewGame(change: () => AudioContent.MainMixer.SetFloat(AudioContent.FadableVolume, -80f)))
			{
				global::Player player = global::Player.Instance;
				CameraController camera = CameraController.Instance;
				Teleporter teleporter = Teleporter.Instance;
				DialogueBox box = Object.FindObjectOfType<DialogueBox>();
				USSequencer sequence = Object.FindObjectOfType<Intro>().GetComponentInChildren<USSequencer>();
				Engine.RunUntil(() => box.IsShowing, 10f, "the intro's dialogue");
				Assert.False(teleporter.UnfreezePlayerOnLoad);
				Assert.False(player.enabled);
				Assert.False(player.MovementAllowed);
				Assert.False(player.HumanFormSet.ModelReference.GetComponent<Renderer>().enabled);
				Assert.False(camera.enabled);
				Assert.True(Vector3.Distance(camera.Position, player.transform.position) > 0.1f);
				Assert.False(global::Cinema.IsPlaying);
				float volume;
				AudioContent.MainMixer.GetFloat(AudioContent.FadableVolume, out volume);
				// The third argument makes the comparison to one decimal place.
				Assert.Equal(0f, volume, 1);

				// Once its line is read on, the sequence plays; at its end the tutorial begins.
				QuestsRig.RunReading(() => global::Cinema.IsPlaying, 10f, "the intro's sequence");
				Assert.False(box.IsShowing);
				Assert.True(sequence.IsPlaying);
				Assert.False(Tutorial.TutorialIs(Tutorial.TutorialPart.Move, TutorialObjective.ObjectiveStatus.Running));
				Engine.RunUntil(() => !global::Cinema.IsPlaying, 5f, "the intro's sequence ended");
				// One more step after the sequence stops, then the checks of what its end leaves
				// behind.
				EngineHost.Step();
				Assert.Null(Object.FindObjectOfType<Intro>());
				Assert.True(teleporter.UnfreezePlayerOnLoad);
				Assert.True(player.enabled);
				Assert.True(player.MovementAllowed);
				Assert.True(player.HumanFormSet.ModelReference.GetComponent<Renderer>().enabled);
				Assert.True(Tutorial.TutorialIs(Tutorial.TutorialPart.Move, TutorialObjective.ObjectiveStatus.Running));
				Assert.Empty(EngineHost.Exceptions);
			}
		}
	}
}
