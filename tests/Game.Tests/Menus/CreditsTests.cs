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
				Assert.Equal(new[] { "The programmers", "The port's programmers" }, programming.GetComponentsInChildren<TextMeshProUGUI>().Skip(1).Select(t => t.text).ToArray());

				// The session is cleaned away, and the list scrolls up.
				RectTransform content = (RectTransform)GameObject.Find("Content").transform;
				Engine.Run(6f);
				Assert.Null(GameObject.Find("_Player"));
				Assert.Null(GameObject.Find(InGameUi.Root));
				float y = content.anchoredPosition.y;
				Engine.Run(1f);
				Assert.True(content.anchoredPosition.y > y + 100f);

				Engine.RunUntil(() => SceneManager.GetActiveScene().name == MainMenuScene.Name, 60f, "the main menu after the credits");
				Engine.RunUntil(() => MenusRig.Screen("MainPanel").IsShowing, 5f, "the main panel");
				Assert.Empty(EngineHost.Exceptions);
			}
		}

		[Fact]
		public void TheCreditsTextIsReadAsDepartmentsWithTheirRolesAndNames()
		{
			// Names before any department go to a nameless one, names before any role to a
			// nameless role, and a role does not carry over into the next department.
			TextAsset text = new TextAsset("Before anyone\r\n\r\n[[First]]\nNo role yet\n[Role]\nA\nB\n[[Second]]\nAfter\n");
			string[] read = CreditsParser.Parse(text)
				.SelectMany(d => d.SelectMany(r => r.Select(c => d.Name + "/" + r.Name + "/" + c.Name)))
				.ToArray();

			Assert.Equal(new[] { "//Before anyone", "First//No role yet", "First/Role/A", "First/Role/B", "Second//After" }, read);
		}
	}
}
