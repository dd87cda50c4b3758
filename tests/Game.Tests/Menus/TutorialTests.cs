using Host;
using InControl;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests.Menus
{
	public class TutorialTests
	{
		private static GameObject Prompt
		{
			get { return GameObject.Find("TutorialPrompt"); }
		}

		[Fact]
		public void ATutorialTriggerShowsThePromptWithTheDevicesButtonAndThePartCompletesWhenThePlayerDoesIt()
		{
			using (MenusRig.StartSession())
			{
				global::Player player = global::Player.Instance;
				// Jumping stays locked until the jump part starts.
				Assert.True(player.JumpAbility.Locked);

				// The intro started the first part, moving; walking completes it.
				Engine.Run(0.5f);
				// With no pad attached, the prompt shows keyboard keys.
				Assert.Equal("Move", Prompt.transform.Find("Action").GetComponent<Text>().text);
				Assert.Equal("keyW", Prompt.transform.Find("MoveLayout/Prompt0").GetComponent<Image>().overrideSprite.name);
				Assert.Equal("keyA", Prompt.transform.Find("MoveLayout/Prompt1").GetComponent<Image>().overrideSprite.name);

				// Walking on into the trigger starts the jump part.
				EngineHost.HoldKey(KeyCode.W);
				// Waits up to three seconds of walking for the trigger.
				Engine.RunUntil(() => Tutorial.TutorialIs(Tutorial.TutorialPart.Jump, TutorialObjective.ObjectiveStatus.Running), 3f, "the jump part started");
				EngineHost.ReleaseKey(KeyCode.W);
				Engine.Run(0.5f);
				Assert.Equal(1f, Prompt.GetComponent<CanvasGroup>().alpha);
				Assert.Equal("Jump", Prompt.transform.Find("Action").GetComponent<Text>().text);
				Image button = Prompt.transform.Find("JumpLayout/Prompt0").GetComponent<Image>();
				Assert.True(button.gameObject.activeInHierarchy);
				// Only the current part's layout is shown.
				Assert.False(Prompt.transform.Find("MoveLayout").gameObject.activeSelf);
				Assert.Equal("keySpace", button.overrideSprite.name);
				Assert.False(player.JumpAbility.Locked);

				// Taking up a pad shows its button; jumping with it completes the part.
				HostPadDevice pad = InControlHost.AttachPad(InputDeviceStyle.XboxOne);
				// Pressing any pad button switches the prompt to pad sprites; a bumper does not
				// jump, so the part keeps running.
				pad.Press(InputControlType.RightBumper);
				Engine.Run(0.2f);
				Assert.Equal("buttonA_active", button.overrideSprite.name);
				Assert.True(Tutorial.TutorialIs(Tutorial.TutorialPart.Jump, TutorialObjective.ObjectiveStatus.Running));
				// Action1 jumps, which completes the part.
				pad.Press(InputControlType.Action1);
				Engine.Run(0.5f);
				Assert.True(Tutorial.TutorialIs(Tutorial.TutorialPart.Jump, TutorialObjective.ObjectiveStatus.Completed));
				// A completed part hides the prompt.
				Assert.Equal(0f, Prompt.GetComponent<CanvasGroup>().alpha);
				Assert.False(button.gameObject.activeInHierarchy);
				Assert.Empty(EngineHost.Exceptions);
			}
		}
	}
}
