using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests.Menus
{
	public class OptionsTests
	{
		private static T Control<T>(string screen, string row) where T : Component
		{
			return MenusRig.Screen(screen).transform.Find(row).GetComponentInChildren<T>();
		}

		[Fact]
		public void TheOptionsScreensShowTheStoredSettingsAndStoreTheChangesMadeWithTheKeyboard()
		{
			using (MenusRig.BootToMainMenu())
			{
				// A setting stored on disk is read again when the options open.
				string config = MenusRig.ConfigPath;
				// Written after boot but before the options open, so the value must be read when
				// they open, not only at start.
				File.WriteAllText(config, File.ReadAllText(config).Replace("music = 1", "music = 0.5"));

				// Return, Down, Return opens the options; two Downs and Return open Audio.
				MenusRig.Press(KeyCode.Return);
				MenusRig.Press(KeyCode.DownArrow);
				MenusRig.Press(KeyCode.Return);
				MenusRig.Press(KeyCode.DownArrow);
				MenusRig.Press(KeyCode.DownArrow);
				MenusRig.Press(KeyCode.Return);
				Assert.True(MenusRig.Screen("AudioOptions").IsShowing);
				Slider master = Control<Slider>("AudioOptions", "Master");
				Assert.Equal(master.gameObject, UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject);
				Assert.Equal(1f, master.value);
				Assert.Equal(0.5f, Control<Slider>("AudioOptions", "Music").value);

				// Left lowers the volume at once; Back stores it.
				MenusRig.Press(KeyCode.LeftArrow);
				// One Left press lowers the slider by a tenth, 1 to 0.9, compared to three
				// decimals.
				Assert.Equal(0.9f, master.value, 3);
				float decibel;
				Host.AudioContent.MainMixer.GetFloat(Host.AudioContent.MasterVolume, out decibel);
				// The mixer gets the value in decibels, converted from the linear slider value.
				Assert.Equal(AudioUtility.LinearToDecibel(0.9f), decibel, 3);
				// Until Back is pressed the config keeps the old value.
				Assert.Contains("master = 1", MenusRig.ConfigText);
				// Back is the fourth row, three Downs below Master.
				MenusRig.Press(KeyCode.DownArrow);
				MenusRig.Press(KeyCode.DownArrow);
				MenusRig.Press(KeyCode.DownArrow);
				MenusRig.Press(KeyCode.Return);
				Assert.True(MenusRig.Screen("OptionsMenu").IsShowing);
				// The tab highlight is fully opaque again when the options menu comes back.
				Assert.Equal(1f, MenusRig.Screen("OptionsMenu").transform.Find("TabHighlight").GetComponent<Image>().canvasRenderer.GetColor().a);
				Assert.Contains("master = 0.9", MenusRig.ConfigText);

				// Graphics: the resolution dropdown (largest first) and the vertical sync toggle.
				MenusRig.Press(KeyCode.UpArrow);
				Assert.Equal("Graphics", MenusRig.Selected);
				MenusRig.Press(KeyCode.Return);
				Dropdown resolution = Control<Dropdown>("GraphicsOptions", "Resolution");
				Toggle vSync = Control<Toggle>("GraphicsOptions", "VSync");
				Assert.Equal("1920x1080", resolution.captionText.text);
				Assert.Equal(new[] { "1920x1080", "1600x900", "1366x768", "1280x720" }, resolution.options.Select(o => o.text));
				Assert.True(vSync.isOn);
				Assert.True(Control<Toggle>("GraphicsOptions", "Fullscreen").isOn);

				// Return opens the dropdown, Down picks the next size down, 1600x900, and the
				// screen resizes at once.
				MenusRig.Press(KeyCode.Return);
				MenusRig.Press(KeyCode.DownArrow);
				MenusRig.Press(KeyCode.Return);
				Assert.Equal("1600x900", resolution.captionText.text);
				Assert.Equal(1600, Screen.width);
				Assert.Equal(900, Screen.height);
				Assert.Equal(resolution.gameObject, UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject);

				MenusRig.Press(KeyCode.DownArrow);
				MenusRig.Press(KeyCode.DownArrow);
				MenusRig.Press(KeyCode.Return);
				Assert.False(vSync.isOn);
				// A vSyncCount of 0 turns vertical sync off.
				Assert.Equal(0, QualitySettings.vSyncCount);

				// Two more rows down is Back, which stores both settings.
				MenusRig.Press(KeyCode.DownArrow);
				MenusRig.Press(KeyCode.DownArrow);
				MenusRig.Press(KeyCode.Return);
				Assert.True(MenusRig.Screen("OptionsMenu").IsShowing);
				Assert.Contains("resolution = 1600x900", MenusRig.ConfigText);
				Assert.Contains("vsync = False", MenusRig.ConfigText);
				Assert.Empty(EngineHost.Exceptions);
			}
		}

		[Fact]
		public void CancelOnAChangedVolumeSliderStoresTheVolume()
		{
			using (MenusRig.BootToMainMenu())
			{
				// The same path to the audio options, then one Left press on Master.
				foreach (KeyCode key in new[] { KeyCode.Return, KeyCode.DownArrow, KeyCode.Return, KeyCode.DownArrow, KeyCode.DownArrow, KeyCode.Return, KeyCode.LeftArrow })
				{
					MenusRig.Press(key);
				}

				// The slider itself still holds the selection when Escape is pressed.
				Assert.Equal("Slider", MenusRig.Selected);
				Assert.Contains("master = 1", MenusRig.ConfigText);
				MenusRig.Press(KeyCode.Escape);
				Assert.Contains("master = 0.9", MenusRig.ConfigText);
				Assert.Empty(EngineHost.Exceptions);
			}
		}
	}
}
