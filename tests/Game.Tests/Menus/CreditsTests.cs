using System.Linq;
using Host;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests.Menus
{
	public class CreditsTests
	{
		[Fact]
		public void TheCreditsRollTheSectionsOfTheCreditsTextAndEndInTheMainMenu()
		{
			using (MenusRig.StartSession())
			{
				// The end of the game loads the credits.
				Teleporter.Instance.LoadLevel(CreditsScene.Name, true, 0f);
				Engine.RunUntil(() => SceneManager.GetActiveScene().name == CreditsScene.Name, 10f, "the credits");
				Assert.Equal(new[] { "Development", "Audio", "Thanks" }, Object.FindObjectsOfType<CreditGUISection>().Select(s => s.DepartmentLabel).ToArray());
				CreditGUISubsection programming = Object.FindObjectsOfType<CreditGUISubsection>().Single(s => s.PositionLabel == "Programming");
				// The first text is skipped, and the names follow it in order.
				Assert.Equal(new[] { "The programmers", "The port's programmers" }, programming.GetComponentsInChildren<TextMeshProUGUI>().Skip(1).Select(t => t.text).ToArray());

				// The session is cleaned away, and the list scrolls up.
				RectTransform content = (RectTransform)GameObject.Find("Content").transform;
				// Six seconds are given for the session objects to go before the scroll is
				// measured.
				Engine.Run(6f);
				Assert.Null(GameObject.Find("_Player"));
				Assert.Null(GameObject.Find(InGameUi.Root));
				float y = content.anchoredPosition.y;
				Engine.Run(1f);
				// The list must scroll more than 100 units up in one second.
				Assert.True(content.anchoredPosition.y > y + 100f);

				// The whole roll gets up to 60 s before the main menu must load.
				Engine.RunUntil(() => SceneManager.GetActiveScene().name == MainMenuScene.Name, 60f, "the main menu after the credits");
				Engine.RunUntil(() => MenusRig.Screen("MainPanel").IsShowing, 5f, "the main panel");
				Assert.Empty(EngineHost.Exceptions);
			}
		}
	}
}
