/*
 * Tests the game boot from the preload scene. One test checks the boot reaches the main menu with
 * its services, config, quests and dialogue data ready and only one scene loaded. Another steps
 * frame by frame, checking the loading bar tracks the boot's progress and the preloader waits for
 * the bar to finish. Two tests remove a resource the boot needs, either the dialogue data or the
 * platform's manifest bundle, and check the boot stops in the preload scene. The last test checks
 * that splash images can be skipped by keyboard or gamepad.
 */
using Builder.AssetBundles;
using Host;
using InControl;
using Quests;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using WelviDex.Storage;
using WelviDex.Users;
using Xunit;

namespace Game.Tests.Start
{
	public class StartTests
	{
		[Fact]
		public void TheBootSetsUpTheGameAndReachesTheMainMenu()
		{
			using (new StartRun())
			{
				Engine.RunUntil(() => StartRun.ActiveScene == MainMenuScene.Name && !Teleporter.Instance.IsLoading, 60, "the main menu");
				// One more frame lets the main menu finish starting before its state is read.
				EngineHost.Step();

				IPlatformSystem platform = ServiceLocator.Resolve<IPlatformSystem>();
				// The cast to MonoBehaviour uses Unity's overloaded null check, which also treats
				// a destroyed component as null.
				Assert.True((MonoBehaviour)platform != null && platform.Initialized);
				Assert.True(ServiceLocator.Resolve<IUserHandle>().Initialized);
				Assert.True(ServiceLocator.Resolve<IStorage>().Initialized);
				Assert.Contains("language = en", MenusRig.ConfigText);
				Assert.True(QuestManager.QuestExists("tutorialFinish"));
				Assert.True(Dialoguer.ready);
				Assert.Equal(MainMenuScene.Name, Teleporter.CurrentLevel);
				Assert.Equal(1, SceneManager.sceneCount);
				Assert.Empty(EngineHost.Exceptions);
			}
		}

		[Fact]
		public void TheLoadingBarFollowsTheBootAndThePreloaderMovesOnOnlyOnceItIsDone()
		{
			using (new StartRun())
			{
				Engine.RunUntil(() => Object.FindObjectOfType<SysInit>() != null, 10, "the preload scene");
				SysInit sysInit = Object.FindObjectOfType<SysInit>();
				LoadingBar bar = Object.FindObjectOfType<LoadingBar>();
				Animator animator = bar.GetComponent<Animator>();
				Preloader preloader = Object.FindObjectOfType<Preloader>();
				float lowest = 1f;
				float previous = 0f;
				bool between = false;
				while (!bar.IsDone)
				{
					EngineHost.Step();
					// The bar may show the boot's current progress or the previous frame's value,
					// so it is allowed to lag by one frame.
					Assert.True(bar.Value == sysInit.Progress || bar.Value == previous, bar.Value + " shown, boot at " + sysInit.Progress);
					// The stop trigger or done state must be set exactly when the bar is full, and
					// never before.
					Assert.Equal(bar.Value == 1f, animator.GetBool(UiContent.StopTrigger) || animator.GetCurrentAnimatorStateInfo(0).IsName(UiContent.DoneState));
					// The preloader must not start moving on while the bar is still running.
					Assert.False(Engine.Get<bool>(preloader, "isTransitioning"));
					previous = sysInit.Progress;
					lowest = Mathf.Min(lowest, bar.Value);
					between |= bar.Value > 0f && bar.Value < 1f;
					// The 60 s limit keeps this loop from running forever if the bar never
					// finishes.
					Assert.True(Time.unscaledTime < 60f, "the loading bar never finished");
				}

				// A lowest value of 0 shows the bar started empty, and between shows it passed
				// through at least one value between 0 and 1.
				Assert.Equal(0f, lowest);
				Assert.True(between, "the bar went from 0 to 1 with nothing between");
				Assert.Equal(1f, bar.Value);
				// The bar only counts as done after its stop animation has fully played.
				Assert.True(animator.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1f, "done before the stop animation played out");
				Assert.True(sysInit.Initialized);
				Engine.RunUntil(() => StartRun.ActiveScene == SplashScreenScene.Name, 10, "the splash screen");
			}
		}

		[Fact]
		public void WithoutDialogueDataTheBootFailsAndThePreloaderStays()
		{
			// The dialogue data is registered as null, so loading it fails with an exception
			// naming it.
			using (new StartRun(() => EngineHost.RegisterResource(DialogueContent.Path, null)))
			{
				Engine.Run(20f);

				SysInit sysInit = Object.FindObjectOfType<SysInit>();
				LoadingBar bar = Object.FindObjectOfType<LoadingBar>();
				Assert.False(sysInit.Initialized);
				Assert.True(bar.Value < 1f);
				Assert.False(bar.IsDone);
				Assert.Equal(PreloadScene.Name, StartRun.ActiveScene);
				Assert.Contains(EngineHost.Exceptions, e => e.Message.Contains("dialoguer_data_object"));
			}
		}

		[Fact]
		public void WithoutTheManifestBundleTheBootFailsAndThePreloaderStays()
		{
			string manifest = Utility.GetCurrentPlatformName();
			// The manifest bundle is registered and then destroyed at once, so its load fails with
			// a path ending in the platform name.
			using (new StartRun(() => Object.DestroyImmediate(EngineHost.RegisterAssetBundle(manifest, null))))
			{
				Engine.Run(20f);

				Assert.False(Object.FindObjectOfType<SysInit>().Initialized);
				Assert.False(Object.FindObjectOfType<LoadingBar>().IsDone);
				Assert.Equal(PreloadScene.Name, StartRun.ActiveScene);
				Assert.Contains(EngineHost.Exceptions, e => e.Message.EndsWith("/" + manifest));
			}
		}

		[Fact]
		public void SplashImagesAreSkippedWithEscapeOrThePadsFirstActionButton()
		{
			using (new StartRun())
			{
				HostPadDevice pad = InControlHost.AttachPad(InputDeviceStyle.XboxOne);
				Engine.RunUntil(() => StartRun.ActiveScene == SplashScreenScene.Name, 60, "the splash screen");
				SplashScreen splash = Object.FindObjectOfType<SplashScreen>();
				Image image = splash.GetComponent<Image>();
				float start = Time.unscaledTime;

				// Waiting for alpha above 0.25 means the first image has started to fade in.
				Engine.RunUntil(() => image.color.a > 0.25f, 5, "the first splash image");
				Assert.Same(splash.splashSprites[0], image.overrideSprite);
				EngineHost.PressKey(KeyCode.Escape);
				EngineHost.Step(2);
				Assert.Same(splash.splashSprites[1], image.overrideSprite);
				// Escape moves to the second sprite and restarts its fade, so its alpha drops back
				// below 0.25.
				Assert.True(image.color.a < 0.25f);

				Engine.RunUntil(() => image.color.a > 0.25f, 5, "the second splash image");
				pad.Press(InputControlType.Action1);
				EngineHost.Step(2);
				// The pad's first action button hides the image at once, setting alpha to 0.
				Assert.Equal(0f, image.color.a);

				Engine.RunUntil(() => StartRun.ActiveScene == MainMenuScene.Name, 10, "the main menu");
				// Finishing sooner than every splash shown for its full display time shows that
				// the skips shortened the sequence.
				Assert.True(Time.unscaledTime - start < SplashScreenScene.SplashCount * splash.splashDisplayTime);
			}
		}
	}
}
