using Host;
using TMPro;
using UnityEngine;
using Xunit;

namespace Game.Tests.Menus
{
	public class MainMenuTests
	{
		[Fact]
		public void TheKeyboardMovesThroughTheMainMenusPanelsAndBackAndExitQuits()
		{
			using (MenusRig.BootToMainMenu())
			{
				// After the splash screen: "press any button".
				Assert.True(MenusRig.Screen("StartPanel").IsShowing);
				Assert.Equal("Press any button", GameObject.Find("PressAnyButton").GetComponent<TextMeshProUGUI>().text);

				MenusRig.Press(KeyCode.Return);
				Assert.True(MenusRig.Screen("StartPanel").IsHidden);
				Assert.True(MenusRig.Screen("MainPanel").IsShowing);
				Assert.Equal("NewGame", MenusRig.Selected);

				MenusRig.Press(KeyCode.DownArrow);
				Assert.Equal("Options", MenusRig.Selected);
				MenusRig.Press(KeyCode.Return);
				Assert.True(MenusRig.Screen("MainMenu").IsHidden);
				Assert.True(MenusRig.Screen("OptionsMenu").IsShowing);
				Assert.Equal("Gameplay", MenusRig.Selected);

				// Audio is the third entry, after Gameplay and Graphics, so it takes two presses.
				MenusRig.Press(KeyCode.DownArrow);
				MenusRig.Press(KeyCode.DownArrow);
				Assert.Equal("Audio", MenusRig.Selected);
				MenusRig.Press(KeyCode.Return);
				Assert.True(MenusRig.Screen("OptionsMenu").IsHidden);
				Assert.True(MenusRig.Screen("AudioOptions").IsShowing);

				// Escape goes back a screen at a time, to where the player was.
				MenusRig.Press(KeyCode.DownArrow);
				MenusRig.Press(KeyCode.DownArrow);
				MenusRig.Press(KeyCode.DownArrow);
				Assert.Equal("Back", MenusRig.Selected);
				// Escape goes back even with Back selected, so it does not depend on the selected
				// button.
				MenusRig.Press(KeyCode.Escape);
				Assert.True(MenusRig.Screen("AudioOptions").IsHidden);
				Assert.True(MenusRig.Screen("OptionsMenu").IsShowing);
				MenusRig.Press(KeyCode.Escape);
				Assert.True(MenusRig.Screen("OptionsMenu").IsHidden);
				Assert.True(MenusRig.Screen("MainMenu").IsShowing);
				// The main menu comes back with Options selected, where the player left, not
				// NewGame.
				Assert.Equal("Options", MenusRig.Selected);

				MenusRig.Press(KeyCode.DownArrow);
				Assert.Equal("Exit", MenusRig.Selected);
				// Checked before Exit is pressed, so the flag is known to come from this press.
				Assert.False(EngineHost.QuitRequested);
				MenusRig.Press(KeyCode.Return);
				Assert.True(EngineHost.QuitRequested);
				Assert.Empty(EngineHost.Exceptions);
			}
		}
	}
}
