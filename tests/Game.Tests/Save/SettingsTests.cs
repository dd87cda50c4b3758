using System.IO;
using Host;
using Interface;
using UnityEngine;
using UnityEngine.UI;
using WelviDex.SettingStorage;
using Xunit;

namespace Game.Tests.Save
{
	public class SettingsTests
	{
		private static float MasterVolume
		{
			get
			{
				float volume;
				// The mixer holds the volume in decibels, so comparisons go through
				// LinearToDecibel.
				AudioContent.MainMixer.GetFloat(AudioContent.MasterVolume, out volume);
				return volume;
			}
		}

		/// <summary>
		/// The options screen as the menu holds it, on the main menu's canvas: the master volume,
		/// vertical sync and the resolution, then Back; its stack shows it over another screen.
		/// </summary>
		private static OptionMenuScreen Options(out ScreenStack stack, out MenuScreen home)
		{
			GameObject canvas = GameObject.Find("MainMenuCanvas");
			stack = canvas.AddComponent<ScreenStack>();
			home = UiChild<MenuScreen>(canvas, "Home");
			OptionMenuScreen options = UiChild<OptionMenuScreen>(canvas, "Options");
			Engine.Set(options, "hideOnAwake", true);
			Engine.Set(options, "explicitNavigation", true);
			Engine.Set(options, "direction", OptionMenuScreen.Direction.Vertical);

			AudioSliderSetter master = Setter<AudioSliderSetter>(options, "Master", GameSettingSection.Audio, GameSettingKey.Master);
			Engine.Set(master, "paramName", AudioContent.MasterVolume);
			UiChild<Slider>(master.gameObject, "Slider");
			UiChild<Toggle>(Setter<VSyncSetter>(options, "VSync", GameSettingSection.Graphics, GameSettingKey.VSync).gameObject, "Toggle");
			UiChild<Dropdown>(Setter<LoadAllResolutions>(options, "Resolution", GameSettingSection.Graphics, GameSettingKey.Resolution).gameObject, "Dropdown");
			StandardButton back = UiChild<StandardButton>(options.gameObject, "Back");
			Engine.Set(back.gameObject.AddComponent<OptionBackButton>(), "parent", options);
			return options;
		}

		private static T Setter<T>(MenuScreen screen, string name, GameSettingSection section, GameSettingKey key) where T : BaseSettingSetter
		{
			T setter = UiChild<T>(screen.gameObject, name);
			setter.section = section;
			setter.key = key;
			return setter;
		}

		private static T UiChild<T>(GameObject parent, string name) where T : Component
		{
			GameObject child = new GameObject(name);
			// worldPositionStays false keeps the child's local layout under the canvas.
			child.transform.SetParent(parent.transform, false);
			// Added before the component, so the child is already a UI element when the component
			// is added.
			child.AddComponent<RectTransform>();
			return child.AddComponent<T>();
		}

		private static void Press(KeyCode key)
		{
			EngineHost.PressKey(key);
			// Two steps, so navigation and the setters react to the key.
			EngineHost.Step(2);
		}

		[Fact]
		public void ChangedOptionsAreAppliedAndWrittenToTheConfigOnLeavingTheScreen()
		{
			using (new StartRun())
			{
				SaveRun.ToMainMenu();
				ScreenStack stack = null;
				MenuScreen home = null;
				OptionMenuScreen options = null;
				Engine.Build(() => options = Options(out stack, out home));
				EngineHost.Step(3);
				// Home is shown first so the options open over another screen, which Back returns
				// to.
				stack.Show(home);
				EngineHost.Step(3);
				stack.Show(options);
				Engine.RunUntil(() => SaveRun.Selected == "Slider", 1, "the options");
				string before = MenusRig.ConfigText;

				// Three Left presses leave the master at 0.7 linear in the mixer.
				Press(KeyCode.LeftArrow);
				Press(KeyCode.LeftArrow);
				Press(KeyCode.LeftArrow);
				Assert.Equal(AudioUtility.LinearToDecibel(0.7f), MasterVolume, 3);
				Press(KeyCode.DownArrow);
				Press(KeyCode.Return);
				Assert.Equal(0, QualitySettings.vSyncCount);
				Press(KeyCode.DownArrow);
				Press(KeyCode.Return);
				// The second Down and Return picks the next resolution, 1600×900.
				Press(KeyCode.DownArrow);
				Press(KeyCode.Return);
				Assert.Equal(1600, Screen.width);
				Assert.Equal(900, Screen.height);
				// Changes apply at once but are not written to the config until the screen is
				// left.
				Assert.Equal(before, MenusRig.ConfigText);

				Press(KeyCode.DownArrow);
				Assert.Equal("Back", SaveRun.Selected);
				Press(KeyCode.Return);
				string config = MenusRig.ConfigText;
				Assert.Contains("vsync = False", config);
				Assert.Contains("resolution = 1600x900", config);
				IGameSettingStorage settings = ServiceLocator.Resolve<IGameSettingStorage>();
				settings.Load();
				// The stored value is linear 0.7, not decibels.
				Assert.Equal(0.7f, settings.GetSettingAsFloat("Audio", "master").Value, 4);
				Assert.Empty(EngineHost.Exceptions);
			}
		}

		[Fact]
		public void AtStartTheStoredSettingsOfAnOlderConfigAreMergedWithTheDefaultsAndApplied()
		{
			// This config has no [Interface] section and no zTilt. Those must come from the
			// defaults and be written back alongside the stored values.
			string older = "[Graphics]\nresolution = 1280x720\nfullscreen = False\nvsync = False\n\n[Audio]\nmaster = 0.25\nmusic = 1\nsfx = 1\n\n[Gameplay]\nlanguage = en\ninvertY = True\n";
			using (new StartRun(() =>
			{
				Directory.CreateDirectory(Path.GetDirectoryName(MenusRig.ConfigPath));
				File.WriteAllText(MenusRig.ConfigPath, older);
			}))
			{
				SaveRun.ToMainMenu();

				Assert.Equal(AudioUtility.LinearToDecibel(0.25f), MasterVolume, 3);
				Assert.Equal(0, QualitySettings.vSyncCount);
				Assert.Equal(1280, Screen.width);
				Assert.False(Screen.fullScreen);
				string config = MenusRig.ConfigText;
				Assert.Contains("master = 0.25", config);
				Assert.Contains("invertY = True", config);
				Assert.Contains("zTilt = True", config);
				Assert.Contains("[Interface]", config);
				Assert.Contains("compass = True", config);
				Assert.Empty(EngineHost.Exceptions);
			}
		}
	}
}
