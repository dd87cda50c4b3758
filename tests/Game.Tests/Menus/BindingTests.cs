/*
 * Drives the menus with keys and a host pad to check input bindings and the sprites of action
 * prompts. The first test walks from the main menu to the controls options and adds K to Jump's
 * bindings. It checks that Escape while listening adds nothing, that a pad and the keyboard both
 * trigger Flap with the prompt following the last device used, and that Reset restores the
 * defaults. The second test, on a fresh engine, checks the prompt sprites for the keyboard, a
 * PlayStation 4 pad and an unknown pad, including a prompt asked for an action's second binding.
 */
using InControl;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests.Menus
{
	public class BindingTests
	{
		/// <summary>The text of the n-th binding button of the bindings screen.</summary>
		private static string BindingLabel(int index)
		{
			// Each child of the Bindings object is one binding button, and its label is the first
			// Text found under it.
			return GameObject.Find("Bindings").transform.GetChild(index).GetComponentInChildren<Text>().text;
		}

		/// <summary>
		/// Presses the key and steps one frame, so the following assertions see the press.
		/// </summary>
		private static void Tap(KeyCode key)
		{
			EngineHost.PressKey(key);
			EngineHost.Step();
		}

		[Fact]
		public void AControlReboundInTheBindingsScreenAnswersToTheNewKeyBesideThePadAndThePromptsFollowTheDevice()
		{
			using (MenusRig.BootToMainMenu())
			{
				CharacterActionSet character = ActionSets.GetSet<CharacterActionSet>();
				MenusRig.Press(KeyCode.Return);
				MenusRig.Press(KeyCode.DownArrow);
				MenusRig.Press(KeyCode.Return);
				for (int i = 0; i < 3; i++)
				{
					MenusRig.Press(KeyCode.DownArrow);
				}

				MenusRig.Press(KeyCode.Return);
				Assert.True(MenusRig.Screen("ControlsOptions").IsShowing);

				// The fifth button shows Jump's bindings (the actions without any have none).
				for (int i = 0; i < 4; i++)
				{
					MenusRig.Press(KeyCode.DownArrow);
				}

				Assert.Equal("Action1 / Space", BindingLabel(4));
				MenusRig.Press(KeyCode.Return);
				// Return starts listening and the label shows the prompt; the next key, K, is
				// added after the existing bindings.
				Assert.Equal("Press a button to bind... (ESC to cancel)", BindingLabel(4));
				MenusRig.Press(KeyCode.K);
				Assert.Equal("Action1 / Space / K", BindingLabel(4));
				Tap(KeyCode.K);
				Assert.True(character.Jump.WasPressed);

				// Escape while listening binds nothing (it cancels, and takes the menu back a screen).
				MenusRig.Press(KeyCode.Return);
				MenusRig.Press(KeyCode.Escape);
				Assert.Equal("Action1 / Space / K", BindingLabel(4));
				// Jump keeps its three bindings, Action1, Space and K, because Escape binds
				// nothing.
				Assert.Equal(3, character.Jump.Bindings.Count);
				Assert.True(MenusRig.Screen("OptionsMenu").IsShowing);
				MenusRig.Press(KeyCode.Return);
				Assert.True(MenusRig.Screen("ControlsOptions").IsShowing);

				// A pad beside the keyboard: both answer, and the prompt shows the device in use.
				GameObject prompt = null;
				Engine.Build(() =>
				{
					prompt = new GameObject("FlapPrompt", typeof(RectTransform));
					prompt.AddComponent<PlayerActionSpriteFlap>();
				});
				EngineHost.Step();
				// Before any pad is used, the Flap prompt shows the keyboard's Space sprite.
				Assert.Equal("keySpace", prompt.GetComponent<Image>().overrideSprite.name);
				HostPadDevice pad = InControlHost.AttachPad(InputDeviceStyle.XboxOne);
				pad.Press(InputControlType.Action3);
				EngineHost.Step();
				Assert.True(character.Flap.WasPressed);
				Assert.Equal("buttonX_active", prompt.GetComponent<Image>().overrideSprite.name);
				EngineHost.Step();
				Tap(KeyCode.Space);
				Assert.True(character.Flap.WasPressed);
				Assert.Equal("keySpace", prompt.GetComponent<Image>().overrideSprite.name);

				// Reset gives the defaults back.
				for (int i = 0; i < 11; i++)
				{
					MenusRig.Press(KeyCode.DownArrow);
				}

				// Eleven downs from Jump's button end on Reset, as checked here.
				Assert.Equal("Reset", MenusRig.Selected);
				MenusRig.Press(KeyCode.Return);
				Assert.Equal("Action1 / Space", BindingLabel(4));
				Tap(KeyCode.K);
				// K is no longer bound, so tapping it leaves Jump unpressed.
				Assert.False(character.Jump.IsPressed);
				Assert.Empty(EngineHost.Exceptions);
			}
		}

		[Fact]
		public void PromptsShowEachPadMakesButtonsTheQuestionMarkForOthersAndTheSecondKeyWhenAskedFor()
		{
			// Starts from a fresh engine instead of a menu rig, so the two prompts are built on
			// their own.
			Engine.Fresh(registerGame: true);
			Image flap = null;
			Image resetAlternative = null;
			Engine.Build(() =>
			{
				flap = new GameObject("FlapPrompt", typeof(RectTransform)).AddComponent<Image>();
				flap.gameObject.AddComponent<PlayerActionSpriteFlap>();
				resetAlternative = new GameObject("ResetPrompt", typeof(RectTransform)).AddComponent<Image>();
				// Setting alternative to true makes this prompt show the action's second binding.
				Engine.Set(resetAlternative.gameObject.AddComponent<PlayerActionSpriteResetChase>(), "alternative", true);
			});
			Tap(KeyCode.Space);
			Assert.Equal("keySpace", flap.overrideSprite.name);
			// The camera's reset has one key only: no second one to show.
			Assert.Equal("Keyboard_White_Question", resetAlternative.overrideSprite.name);

			HostPadDevice playStation = InControlHost.AttachPad(InputDeviceStyle.PlayStation4);
			playStation.Press(InputControlType.Action3);
			EngineHost.Step(2);
			Assert.Equal("buttonSquare", flap.overrideSprite.name);
			// The pad's reset has both bumpers: the second (the left one) is shown.
			Assert.Equal("buttonL1", resetAlternative.overrideSprite.name);

			HostPadDevice unknown = InControlHost.AttachPad(InputDeviceStyle.Unknown);
			unknown.Press(InputControlType.Action3);
			EngineHost.Step(2);
			// An unknown pad gets the question mark sprite, not button sprites.
			Assert.Equal("Keyboard_White_Question", flap.overrideSprite.name);
			Assert.Empty(EngineHost.Exceptions);
		}
	}
}
