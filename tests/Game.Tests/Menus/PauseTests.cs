/*
 * Runs whole menu sessions through a key-driven rig and checks three pause layers: the system
 * pause behind the pause menu, the lite pause taken on lost focus or during a cinematic, and the
 * in-game pause the map uses. Each test opens a session, or boots to the main menu, inside a using
 * block so the rig is disposed at the end. Input comes from simulated key presses. The assertions
 * read each layer's IsPaused, the handler as a whole, Time.timeScale, and which screens show or
 * hide. Every test ends by checking that the engine host collected no exceptions along the way.
 */
using System.IO;
using Host;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using WelviDex.Storage;
using Xunit;

namespace Game.Tests.Menus
{
	public class PauseTests
	{
		/// <summary>
		/// Looks a layer up through the handler's out parameter. The tests keep the returned
		/// IPausable and read IsPaused on it again after later key presses.
		/// </summary>
		private static IPausable Pausable(PauseHandler.PauseType type)
		{
			IPausable pausable;
			PauseHandler.Instance.GetPausable(type, out pausable);
			return pausable;
		}

		[Fact]
		public void ThePauseButtonStopsTimeAndOpensThePauseMenuAndResumeGoesBack()
		{
			using (MenusRig.StartSession())
			{
				IPausable system = Pausable(PauseHandler.PauseType.System);
				// Time runs at normal speed before any pause, so the later readings of 0 and 1
				// show the pause changing the scale.
				Assert.Equal(1f, Time.timeScale);

				MenusRig.Press(KeyCode.Escape);
				Assert.True(system.IsPaused);
				Assert.True(PauseHandler.Instance.IsPaused());
				Assert.Equal(0f, Time.timeScale);
				Assert.True(MenusRig.Screen("PauseMenu").IsShowing);
				Assert.Equal("Resume", MenusRig.Selected);

				// The options open over the pause menu and cancel goes back to it.
				MenusRig.Press(KeyCode.DownArrow);
				// One step down from Resume is the options entry, so Return opens the options menu
				// over the hidden pause menu.
				MenusRig.Press(KeyCode.Return);
				Assert.True(MenusRig.Screen("OptionsMenu").IsShowing);
				Assert.True(MenusRig.Screen("PauseMenu").IsHidden);
				// Escape in the options menu cancels back to the pause menu instead of resuming,
				// so the system pause stays on.
				MenusRig.Press(KeyCode.Escape);
				Assert.True(MenusRig.Screen("PauseMenu").IsShowing);
				Assert.True(system.IsPaused);

				// Up returns the selection to Resume. Return on it unpauses, restores a time scale
				// of 1 and hides the menu.
				MenusRig.Press(KeyCode.UpArrow);
				MenusRig.Press(KeyCode.Return);
				Assert.False(system.IsPaused);
				Assert.Equal(1f, Time.timeScale);
				Assert.True(MenusRig.Screen("PauseMenu").IsHidden);

				// The pause button resumes too.
				MenusRig.Press(KeyCode.Escape);
				// A second Escape while paused turns the pause off, with the same results as
				// choosing Resume.
				Assert.True(system.IsPaused);
				MenusRig.Press(KeyCode.Escape);
				Assert.False(system.IsPaused);
				Assert.Equal(1f, Time.timeScale);
				Assert.True(MenusRig.Screen("PauseMenu").IsHidden);
				Assert.Empty(EngineHost.Exceptions);
			}
		}

		[Fact]
		public void LosingFocusPausesLightlyUntilThePauseButton()
		{
			using (MenusRig.StartSession())
			{
				// Half a second of run time after focus is lost lets the game react before the
				// checks. The lite layer pauses and stops time, and the lite pause screen shows
				// instead of the full pause menu.
				IPausable lite = Pausable(PauseHandler.PauseType.Lite);
				EngineHost.SetFocus(false);
				Engine.Run(0.5f);
				Assert.True(lite.IsPaused);
				Assert.Equal(0f, Time.timeScale);
				Assert.True(MenusRig.Screen("LitePauseScreen").IsShowing);
				Assert.True(MenusRig.Screen("PauseMenu").IsHidden);

				// Escape, pressed after focus returns, ends the lite pause rather than opening the
				// pause menu, and time runs again.
				EngineHost.SetFocus(true);
				MenusRig.Press(KeyCode.Escape);
				Assert.False(lite.IsPaused);
				Assert.Equal(1f, Time.timeScale);
				Assert.True(MenusRig.Screen("LitePauseScreen").IsHidden);
				Assert.Empty(EngineHost.Exceptions);
			}
		}

		[Fact]
		public void ReturningToTheMainMenuFromThePauseMenuEndsTheSessionAndANewGameStartsAfresh()
		{
			using (MenusRig.BootToMainMenu())
			{
				// A real run into the overworld writes a save file. Later in the test, starting a
				// new game therefore has a save to overwrite and asks first.
				SaveRun.ToOverworld();
				Engine.RunUntil(() => File.Exists(SaveRun.SaveFile), 15, "the autosave");
				// References to the preloaded singletons are taken now. After the return to the
				// main menu, the test checks that the very same objects are still in place.
				Object[] lasting = { ObjectPool.Instance, MusicHandler.Instance, AmbienceHandler.Instance, IngameScreenshotter.Instance };
				Assert.True(MenusRig.SessionStarted);
				MenusRig.Press(KeyCode.Escape);
				// Three steps down from Resume land on the main-menu entry.
				for (int i = 0; i < 3; i++)
				{
					MenusRig.Press(KeyCode.DownArrow);
				}

				Assert.Equal("MainMenu", MenusRig.Selected);
				// Choosing that entry opens a modal confirmation box, with the entry named
				// Successful selected first. Right and then left move across the box and back
				// again.
				MenusRig.Press(KeyCode.Return);
				Assert.True(ModalBox.Current.IsShowing);
				Assert.Equal("Successful", MenusRig.Selected);
				MenusRig.Press(KeyCode.RightArrow);
				MenusRig.Press(KeyCode.LeftArrow);

				// With the selection lost, right selects the right neighbour of the lost one.
				EventSystem.current.SetSelectedGameObject(null);
				// The expected Unsuccessful is the entry to the right of Successful, the entry
				// that was selected before the selection was cleared.
				MenusRig.Press(KeyCode.RightArrow);
				Assert.Equal("Unsuccessful", MenusRig.Selected);
				MenusRig.Press(KeyCode.Return);
				// The wait needs both conditions: the main-menu scene must be the active scene,
				// and the teleporter must have finished loading.
				Engine.RunUntil(() => SceneManager.GetActiveScene().name == MainMenuScene.Name && !Teleporter.Instance.IsLoading, 30, "back in the main menu");
				// Leaving the session clears SessionStarted and removes the in-game UI root. Time
				// is back at 1, even though the game was paused when the menu was opened.
				Assert.False(MenusRig.SessionStarted);
				Assert.Null(GameObject.Find(InGameUi.Root));
				Assert.Equal(1f, Time.timeScale);
				// One more second lets the main panel come up before it is checked.
				Engine.Run(1f);
				Assert.True(MenusRig.Screen("MainPanel").IsShowing);

				// What the preload made outlasts the clean-up, and a second new game (over the save)
				// starts from the default quests and plays the intro and the tutorial again.
				Assert.Equal(lasting, new Object[] { ObjectPool.Instance, MusicHandler.Instance, AmbienceHandler.Instance, IngameScreenshotter.Instance });
				// With a save present, a new game raises the overwrite question. The extra half
				// second gives the box time before Return confirms it.
				SaveRun.Choose("NewGame");
				Engine.RunUntil(() => ModalBox.Current.IsShowing, 1, "the overwrite question");
				Engine.Run(0.5f);
				MenusRig.Press(KeyCode.Return);
				// Landing in the intro cave with the tutorial unfinished shows the second game
				// starts fresh rather than from the first session's progress.
				MenusRig.PastIntro();
				Assert.Equal(IntroCaveScene.Name, Teleporter.CurrentLevel);
				Assert.False(Tutorial.IsFinished());

				// Out of the cave again, the autosave writes once.
				int saves = 0;
				// Counts save starts through the storage service's event. The extra second after
				// the first save gives room for a second save, which the count of exactly 1 would
				// catch.
				ServiceLocator.Resolve<IStorage>().OnStartedSaving += promise => saves++;
				SaveRun.WalkAndJump();
				Engine.RunUntil(() => StartRun.ActiveScene == OverworldScene.Name, 10, "the overworld");
				EngineHost.ReleaseKey(KeyCode.W);
				Engine.RunUntil(() => saves > 0, 15, "the autosave");
				Engine.Run(1f);
				Assert.Equal(1, saves);
				Assert.True(Tutorial.IsFinished());
				Assert.Empty(EngineHost.Exceptions);
			}
		}

		[Fact]
		public void DuringACinematicThePauseButtonPausesLightlyAndTheMapStaysShut()
		{
			using (MenusRig.StartSession())
			{
				// The cinematic's sequencer is created inside Engine.Build and captured, so it can
				// be handed to StartCinematic.
				WellFired.USSequencer sequence = null;
				Engine.Build(() => sequence = new GameObject("Cinematic").AddComponent<WellFired.USSequencer>());
				// Cinema.Clear runs in finally, so a failed assertion still ends the cinematic
				// before the using block disposes the session.
				Cinema.StartCinematic(sequence);
				try
				{
					// Tab, which opens the map outside a cinematic, changes nothing here: no layer
					// pauses and the map stays hidden.
					MenusRig.Press(KeyCode.Tab);
					Assert.False(PauseHandler.Instance.IsPaused());
					Assert.True(MenusRig.Screen("MapScreen").IsHidden);

					// Escape during a cinematic takes the lite pause instead of the system pause,
					// and a second Escape clears it.
					MenusRig.Press(KeyCode.Escape);
					Assert.True(Pausable(PauseHandler.PauseType.Lite).IsPaused);
					Assert.False(Pausable(PauseHandler.PauseType.System).IsPaused);
					Assert.True(MenusRig.Screen("LitePauseScreen").IsShowing);
					Assert.True(MenusRig.Screen("PauseMenu").IsHidden);
					MenusRig.Press(KeyCode.Escape);
					Assert.False(PauseHandler.Instance.IsPaused());
				}
				finally
				{
					Cinema.Clear();
				}

				// Once it is over, the same button opens the map.
				MenusRig.Press(KeyCode.Tab);
				// Once the cinematic is over, Tab pauses the in-game layer while the map shows.
				Assert.True(Pausable(PauseHandler.PauseType.Ingame).IsPaused);
				Assert.True(MenusRig.Screen("MapScreen").IsShowing);
				Assert.Empty(EngineHost.Exceptions);
			}
		}
	}
}
