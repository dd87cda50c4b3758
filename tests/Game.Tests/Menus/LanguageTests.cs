using System.Linq;
using SmartLocalization;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests.Menus
{
	public class LanguageTests
	{
		private static string Label(string path)
		{
			return GameObject.Find(path).GetComponent<TextMeshProUGUI>().text;
		}

		[Fact]
		public void ChoosingALanguageInTheOptionsTranslatesEveryTextOnScreenAndStoresIt()
		{
			using (MenusRig.BootToMainMenu())
			{
				// Return leaves the start panel, Down and Return open the options, and Return on
				// the first entry, Gameplay, opens the gameplay options with the language dropdown
				// selected.
				MenusRig.Press(KeyCode.Return);
				MenusRig.Press(KeyCode.DownArrow);
				MenusRig.Press(KeyCode.Return);
				MenusRig.Press(KeyCode.Return);
				Dropdown languages = MenusRig.Screen("GameplayOptions").transform.Find("Language").GetComponentInChildren<Dropdown>();
				Assert.Equal(languages.gameObject, UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject);
				Assert.Equal(new[] { "Deutsch", "English", "Français" }, languages.options.Select(o => o.text));
				Assert.Equal("English", languages.captionText.text);
				Assert.Equal("Back", Label("/MainMenuCanvas/GameplayOptions/Back/Label"));
				Assert.Equal("New Game", Label("/MainMenuCanvas/MainMenu/MainPanel/NewGame/Label"));

				// Return opens the dropdown, Down moves from English to the next option, Français,
				// and Return picks it.
				MenusRig.Press(KeyCode.Return);
				MenusRig.Press(KeyCode.DownArrow);
				MenusRig.Press(KeyCode.Return);
				Assert.Equal("fr", LanguageManager.Instance.LoadedLanguage);
				Assert.Equal("Français", languages.captionText.text);
				Assert.Equal("Retour", Label("/MainMenuCanvas/GameplayOptions/Back/Label"));
				Assert.Equal("Langue", Label("/MainMenuCanvas/GameplayOptions/Language/Label"));
				// Screens that are not showing are translated too, not only the current one.
				Assert.Equal("Jeu", Label("/MainMenuCanvas/OptionsMenu/Gameplay/Label"));
				Assert.Equal("Nouvelle partie", Label("/MainMenuCanvas/MainMenu/MainPanel/NewGame/Label"));
				Assert.Equal("Appuyez sur une touche", Label("/MainMenuCanvas/MainMenu/StartPanel/PressAnyButton"));
				Assert.Equal("Oui", "MODAL_YES".Translate());

				// Leaving the screen stores the language.
				Assert.Contains("language = en", MenusRig.ConfigText);
				// The config still holds the old language until the screen is left.
				MenusRig.Press(KeyCode.Escape);
				Assert.True(MenusRig.Screen("OptionsMenu").IsShowing);
				Assert.Contains("language = fr", MenusRig.ConfigText);
				Assert.Empty(EngineHost.Exceptions);
			}
		}
	}
}
