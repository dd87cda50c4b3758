using System.Collections.Generic;
using System.IO;
using InControl;
using TMPro;
using UnityEngine;
using Xunit;

namespace Game.Tests.Rest
{
	public class DevToolTests
	{
		private static T Display<T>() where T : MonoBehaviour
		{
			T display = null;
			Engine.Build(() =>
			{
				GameObject go = new GameObject("Display");
				// The text component goes on first so it already exists when the display is added.
				// In Unity, AddComponent runs Awake at once on an active object.
				go.AddComponent<TextMeshProUGUI>();
				display = go.AddComponent<T>();
			});
			return display;
		}

		[Fact]
		public void FrameRateShowsTheMeanRateOfItsIntervalAndFrameTimeTheLastFrame()
		{
			Engine.Fresh();
			// FrameTime is host-wide, so it is put back in finally even when an assertion fails.
			float frameTime = EngineHost.FrameTime;
			try
			{
				HUDFPS fps = Display<HUDFPS>();
				HUDFrameTime frame = Display<HUDFrameTime>();
				TextMeshProUGUI fpsText = fps.GetComponent<TextMeshProUGUI>();
				TextMeshProUGUI frameText = frame.GetComponent<TextMeshProUGUI>();

				EngineHost.FrameTime = 0.025f;
				// Ten frames of 0.025 seconds is 0.25 seconds, less than the half-second interval,
				// so no rate has been shown yet. The frame time shows at once, to three decimals.
				EngineHost.Step(10);
				Assert.Equal(string.Empty, fpsText.text);
				Assert.Equal("Frame Time:0.025", frameText.text);

				// The rest of the first half second at 40 frames a second, then a whole interval
				// at 20.
				Engine.RunUntil(() => fpsText.text.Length > 0, 0.5f, "the first readout");
				// 1 / 0.025 = 40 frames a second.
				Assert.Equal("FPS:40.00", fpsText.text);
				EngineHost.FrameTime = 0.05f;
				Engine.RunUntil(() => fpsText.text != "FPS:40.00", 0.6f, "the second readout");
				// 1 / 0.05 = 20 frames a second, and the frame time follows the last frame.
				Assert.Equal("FPS:20.00", fpsText.text);
				Assert.Equal("Frame Time:0.050", frameText.text);
			}
			finally
			{
				EngineHost.FrameTime = frameTime;
			}
		}

		[Fact]
		public void F5OrThePadsDPadDownSavesAScreenshotInTheScreenshotsFolder()
		{
			Engine.Fresh();
			using (RestFolders folders = new RestFolders())
			{
				var log = new List<string>();
				Application.logMessageReceived += (message, stack, type) => log.Add(message);
				Engine.Build(() => new GameObject("Screenshotter").AddComponent<IngameScreenshotter>());
				EngineHost.Step();
				Assert.Contains("Screenshotter running...", log);

				EngineHost.PressKey(KeyCode.F5);
				EngineHost.Step();
				string path = Assert.Single(EngineHost.Screenshots);
				// The folder is the config folder's name under the documents folder. RestFolders
				// keeps it under its own root.
				string folder = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments), Path.GetFileName(Paths.ConfigFolder), "Screenshots");
				Assert.Equal(folder, Path.GetDirectoryName(path));
				Assert.StartsWith(folders.Root, folder);
				Assert.True(Directory.Exists(folder));
				// The file name is screen_, the width x the height, then the date and time, with
				// dashes between the parts of each.
				Assert.Matches(@"^screen_\d+x\d+_\d{4}-\d\d-\d\d_\d\d-\d\d-\d\d\.png$", Path.GetFileName(path));
				Assert.Contains("Saved screenshot to " + path, log);

				// One press gives one screenshot; later frames must not take another.
				EngineHost.Step(3);
				Assert.Single(EngineHost.Screenshots);
				HostPadDevice pad = InControlHost.AttachPad(InputDeviceStyle.XboxOne);
				pad.Press(InputControlType.DPadDown);
				EngineHost.Step(3);
				Assert.Equal(2, EngineHost.Screenshots.Count);
			}
		}

		[Fact]
		public void VersionWriterStoresTheGamesVersionBesideTheExecutable()
		{
			Engine.Fresh();
			using (RestFolders folders = new RestFolders())
			{
				Engine.Build(() => new GameObject("Version").AddComponent<VersionWriter>());

				// The file is written while the scene is built, before any frame is stepped.
				string written = File.ReadAllText(Path.Combine(folders.Root, "version.txt"));
				// Version.ToString gives all four parts, for example 1.0.0.0.
				Assert.Equal(typeof(VersionWriter).Assembly.GetName().Version.ToString(), written);
			}
		}
	}
}
