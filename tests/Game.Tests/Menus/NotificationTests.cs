using System;
using System.Reflection;
using Host;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using WelviDex;
using WelviDex.Storage;
using Xunit;

namespace Game.Tests.Menus
{
	public class NotificationTests
	{
		/// <summary>The host's first area (the main menu resets the world to the host's areas).</summary>
		private static Area Center
		{
			get { return AreaContent.Areas[0]; }
		}

		private static void Level()
		{
			Engine.Set(IntroCaveScene.TriggerVolume(null, "Center", MenusRig.AheadOfSpawn(3f), new Vector3(10f, 4f, 2f)).AddComponent<AreaRepresentation>(), "area", Center);
		}

		private static string Text(string name)
		{
			return GameObject.Find(name).GetComponent<TextMeshProUGUI>().text;
		}

		private static float Alpha(string name)
		{
			return GameObject.Find(name).GetComponent<CanvasGroup>().alpha;
		}

		[Fact]
		public void EnteringAnAreaShowsItsNameAndSavingAndTheConnectionShowAPopUpForAWhile()
		{
			using (MenusRig.StartSession(Level))
			{
				Assert.Equal("Discovered", Text("Discovered"));
				EngineHost.HoldKey(KeyCode.W);
				Engine.RunUntil(() => World.IsUnlocked(Center), 3f, "the center discovered");
				EngineHost.ReleaseKey(KeyCode.W);
				Assert.Equal("The Center", Text("AreaName"));
				Assert.Equal(1f, Alpha("Discovered"));
				Assert.Equal(0f, Alpha("MapNotice"));

				// The first level can't be saved: the pause menu's Save is greyed out.
				MenusRig.Press(KeyCode.Escape);
				Assert.False(GameObject.Find("Save").GetComponent<Button>().interactable);
				MenusRig.Press(KeyCode.Escape);

				// A save (as the autosave makes one) shows the pop-up with its icon until it is done.
				Assert.Equal(0f, Alpha("Notification"));
				bool saved = false;
				ServiceLocator.Resolve<IStorage>().Save().Done(() => saved = true);
				Engine.Run(0.5f);
				Assert.Equal("Saving", Text("IngameMenu/Notification/Text"));
				Assert.Equal(1f, Alpha("Notification"));
				Assert.Equal(1f, Alpha("SaveIcon"));
				Engine.RunUntil(() => saved && Alpha("Notification") == 0f && Alpha("SaveIcon") == 0f, 5f, "the saving pop-up gone");

				// The connection's status, as a platform's lifetime service reports it (the desktop's
				// never does).
				ILifetimeService lifetime = ServiceLocator.Resolve<ILifetimeService>();
				FieldInfo changed = lifetime.GetType().GetField("ConnectionStatusChanged", BindingFlags.Instance | BindingFlags.NonPublic);
				((ConnectionStatusChangedDelegate)changed.GetValue(lifetime))(ConnectionStatus.Offline);
				Engine.Run(0.5f);
				Assert.Equal("Connection lost", Text("IngameMenu/Notification/Text"));
				Assert.Equal(1f, Alpha("Notification"));
				Assert.Equal(0f, Alpha("SaveIcon"));
				Engine.Run(4f);
				Assert.Equal(0f, Alpha("Notification"));
				Assert.Empty(EngineHost.Exceptions);
			}
		}
	}
}
