/*
 * Tests the in-game console after a boot. A backquote opens it and focuses its command field; Type
 * fills the field and presses Return. The main test checks the save, config, progress and cinema
 * commands, and also checks the console's session log file. The other tests check typing spread
 * over several frames, answers for unknown and incomplete commands, and command buttons that only
 * work while the console is open.
 */
using System.IO;
using Host;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using WelviDex.SettingStorage;
using Xunit;

namespace Game.Tests.Save
{
	public class ConsoleTests
	{
		private static string Output
		{
			// Reads the console's output text by the object name "Output", so the text accumulates
			// across every command in a test.
			get { return GameObject.Find("Output").GetComponent<Text>().text; }
		}

		/// <summary>Types the command into the console's field and presses Return.</summary>
		private static void Type(string command)
		{
			InputField field = Object.FindObjectOfType<CLogInput>().GetComponent<InputField>();
			// Type relies on the console already being open and focused; it fails here otherwise.
			Assert.True(field.isFocused);
			field.text = command;
			EngineHost.PressKey(KeyCode.Return);
			// Two frames give the console time to handle the Return and write its answer.
			EngineHost.Step(2);
		}

		/// <summary>A cinematic of the level: its player with an empty sequence of <paramref name="seconds"/>.</summary>
		private static CinemaPlayer Cinematic(string name, float seconds, bool skippable)
		{
			CinemaPlayer cinematic = null;
			Engine.Build(() =>
			{
				cinematic = new GameObject(name).AddComponent<CinemaPlayer>();
				Engine.Set(cinematic, "sequence", NpcRig.Sequence(name + "Sequence", seconds));
				// The skippable flag is what the cinema skip command is checked against.
				Engine.Set(cinematic, "skippable", skippable);
			});
			return cinematic;
		}

		[Fact]
		public void TypedCommandsRunAndAnswerInTheOpenConsoleAndEveryLogMessageGoesToTheSessionLog()
		{
			using (new StartRun())
			{
				SaveRun.ToMainMenu();
				SaveRun.ToOverworld();

				EngineHost.PressKey(KeyCode.BackQuote);
				Engine.RunUntil(() => SaveRun.Selected == "Input", 1, "the console open on its command field");
				Assert.Equal(1f, Object.FindObjectOfType<CLog>().logPanel.alpha);

				// There is no save file before the save command, so the file read next must come
				// from that command.
				Assert.False(File.Exists(SaveRun.SaveFile));
				Type("save");
				Assert.Equal(OverworldScene.Name, SaveRun.Load().Scene);

				Type("config value audio master 0.5");
				Engine.Run(0.2f);
				Assert.Contains("Updated value in Audio-master to 0.5", Output);
				// The command both reports the change in the console and writes it to config.ini.
				Assert.Contains("master = 0.5", File.ReadAllText(Path.Combine(Paths.ConfigFolder, "config.ini")));

				Type("progress lanternLit true");
				Engine.Run(0.2f);
				Assert.True(GameProgress.Instance.GetProgress("lanternLit"));
				Assert.Contains("[PROGRESS] lanternLit: True", Output);

				CinemaPlayer locked = Cinematic("Locked", 1f, false);
				CinemaPlayer cinematic = Cinematic("Skippable", 60f, true);
				locked.PlaySequence();
				// The locked cinematic is not skippable, so skip leaves it playing until its 1 s
				// sequence ends.
				Type("cinema skip");
				Assert.True(global::Cinema.IsPlaying);
				Engine.RunUntil(() => !global::Cinema.IsPlaying, 1f, "the unskippable cinematic's end");
				cinematic.PlaySequence();
				// Movement is blocked while a cinematic plays and must be restored when it is
				// skipped.
				Assert.False(Player.Instance.MovementAllowed);
				Type("cinema skip");
				Assert.False(global::Cinema.IsPlaying);
				Assert.True(Player.Instance.enabled && Player.Instance.MovementAllowed);

				// The session log file also records messages that were not typed, such as the
				// level load.
				string log = File.ReadAllText(Path.Combine(Paths.LogFolder, "CLog.log"));
				Assert.Contains("Starting new session!", log);
				Assert.Contains("[Log] Level [overworld] loaded", log);
				Assert.Contains("[Log] [PROGRESS] lanternLit: True", log);

				EngineHost.PressKey(KeyCode.BackQuote);
				EngineHost.Step(2);
				Assert.Equal(0f, Object.FindObjectOfType<CLog>().logPanel.alpha);
				Assert.Empty(EngineHost.Exceptions);
			}
		}

		[Fact]
		public void TextTypedIntoTheOpenConsoleRunsAsACommandOnReturn()
		{
			using (MenusRig.BootToMainMenu())
			{
				EngineHost.PressKey(KeyCode.BackQuote);
				Engine.RunUntil(() => Object.FindObjectOfType<CLogInput>().GetComponent<InputField>().isFocused, 1, "the console's command field focused");

				EngineHost.TypeText("li");
				EngineHost.Step();
				EngineHost.TypeText("st");
				// "li" and "st" are typed in separate frames, so the command run is "list", whose
				// answer includes "dumpsave".
				MenusRig.Press(KeyCode.Return);
				EngineHost.TypeText("frobnicate");
				MenusRig.Press(KeyCode.Return);
				EngineHost.TypeText("progress lanternLit");
				MenusRig.Press(KeyCode.Return);
				EngineHost.TypeText("qm complete");
				MenusRig.Press(KeyCode.Return);

				// Output is only read after all four commands, so each check only shows that its
				// text appeared somewhere in the console.
				Assert.Contains("dumpsave", Output);
				Assert.Contains("Invalid Command: frobnicate", Output);
				Assert.Contains("You need to provide a quest", Output);
				Assert.Empty(EngineHost.Exceptions);
			}
		}

		[Fact]
		public void TheCommandButtonsWorkInTheOpenConsoleOnly()
		{
			// A command registered before the console starts gets a button.
			using (MenusRig.BootToMainMenu(() => EngineHost.RegisterScene(PreloadScene.Name, scene =>
			{
				PreloadScene.Build(scene);
				// The command is registered while the preload scene is built, before the console
				// starts, which is what gives it a button.
				GameObject.Find("__CLog").GetComponent<CLog>().Repo.RegisterCommand("ping", args => "pong");
			})))
			{
				Button ping = Object.FindObjectOfType<CLogCommands>().GetComponentInChildren<Button>();
				// While the console is closed, its command buttons cannot be used.
				Assert.False(ping.IsInteractable());

				EngineHost.PressKey(KeyCode.BackQuote);
				Engine.RunUntil(() => Object.FindObjectOfType<CLogInput>().GetComponent<InputField>().isFocused, 1, "the console's command field focused");
				Assert.True(ping.IsInteractable());
				EventSystem.current.SetSelectedGameObject(ping.gameObject);
				MenusRig.Press(KeyCode.Return);
				Assert.Contains("pong", Output);

				MenusRig.Press(KeyCode.BackQuote);
				Assert.False(ping.IsInteractable());
			}
		}
	}
}
