using System.Collections.Generic;
using DarkTonic.MasterAudio;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using WelviDex.SettingStorage;

namespace Host
{
	/// <summary>
	/// "preload": SysInit with its settings defaults, the Master Audio object (inactive until the
	/// boot enables it) with the zone-sound map and its playlist controllers, the object pool, the
	/// in-game screenshotter (kept across scenes, F5 or the d-pad down), the mixer manager (the main
	/// mixer, for the volume sliders), the debug console, the preload screen (Preloader,
	/// PreloadScreen and the loading bar), and the music and ambience handlers (enabled with the
	/// Master Audio objects). The singletons among what lasts the whole run (the pool, the
	/// screenshotter, the handlers) are named "__…", so the clean-up that ends a session keeps them.
	/// </summary>
	public static class PreloadScene
	{
		public const string Name = "preload";

		public static void Build(Scene scene)
		{
			SetGameSettingsDefaults defaults = BuildSettingsDefaults();
			MasterAudio masterAudio;
			List<GameObject> masterAudioObjects = BuildMasterAudio(out masterAudio);
			masterAudioObjects.AddRange(BuildAudioHandlers());

			ObjectPool objectPool = new GameObject("__ObjectPool").AddComponent<ObjectPool>();
			new GameObject("__IngameScreenshotter").AddComponent<IngameScreenshotter>();
			BuildMixerManager();
			ConsolePrefab.Build();

			// Holds the animated objects to wake once during the boot; the scene holds none.
			GameObject animatorPreload = new GameObject("AnimatorPreload");

			SysInit sysInit = new GameObject("SysInit").AddComponent<SysInit>();
			Fields.Set(sysInit, "gameDefaults", defaults);
			Fields.Set(sysInit, "masterAudio", masterAudio);
			Fields.Set(sysInit, "objectPool", objectPool);
			Fields.Set(sysInit, "masterAudioObjects", masterAudioObjects);
			Fields.Set(sysInit, "animatorPreloadContainer", animatorPreload);

			BuildScreen(sysInit);
		}

		private static SetGameSettingsDefaults BuildSettingsDefaults()
		{
			SetGameSettingsDefaults defaults = new GameObject("GameSettingsDefaults").AddComponent<SetGameSettingsDefaults>();
			Fields.Set(defaults, "resolutionSetting", Setting(new GameSettingStringValue(), GameSettingSection.Graphics, GameSettingKey.Resolution));
			Fields.Set(defaults, "fullscreenSetting", Setting(new GameSettingBoolValue(), GameSettingSection.Graphics, GameSettingKey.Fullscreen));
			Fields.Set(defaults, "vSyncSetting", Setting(new GameSettingBoolValue(), GameSettingSection.Graphics, GameSettingKey.VSync));
			Fields.Set(defaults, "languageSetting", Setting(new GameSettingStringValue(), GameSettingSection.Gameplay, GameSettingKey.Language));
			Fields.Set(defaults, "mainMixer", AudioContent.MainMixer);
			Fields.Set(defaults, "masterVolumeParamater", AudioContent.MasterVolume);
			Fields.Set(defaults, "musicVolumeParamater", AudioContent.MusicVolume);
			Fields.Set(defaults, "sfxVolumeParamater", AudioContent.SfxVolume);
			return defaults;
		}

		private static T Setting<T>(T setting, GameSettingSection section, GameSettingKey key)
		{
			Fields.Set(setting, "section", section);
			Fields.Set(setting, "key", key);
			return setting;
		}

		/// <summary>The mixer manager, holding the main mixer (for the volume sliders).</summary>
		public static MixerManager BuildMixerManager()
		{
			return Fields.Set(new GameObject("MixerManager").AddComponent<MixerManager>(), "mixer", AudioContent.MainMixer);
		}

		/// <summary>
		/// The Master Audio object (with the zone-sound map) and the playlist controllers
		/// SetupPlaylists hands out, all kept across scenes and inactive until the boot enables them;
		/// returns the controllers' objects.
		/// </summary>
		private static List<GameObject> BuildMasterAudio(out MasterAudio masterAudio)
		{
			masterAudio = BuildMasterAudioObject();
			List<GameObject> controllers = new List<GameObject>();
			SetupPlaylists setup = masterAudio.gameObject.AddComponent<SetupPlaylists>();
			foreach (string field in new[] { "musicController", "ambienceController", "flyFastWindController" })
			{
				GameObject controllerObject = new GameObject(field.Substring(0, 1).ToUpperInvariant() + field.Substring(1));
				controllerObject.SetActive(false);
				Fields.Set(setup, field, controllerObject.AddComponent<PlaylistController>());
				Object.DontDestroyOnLoad(controllerObject);
				controllers.Add(controllerObject);
			}

			return controllers;
		}

		/// <summary>
		/// The music handler and the ambience handler, with their playlist names and fade curves, kept
		/// across scenes and inactive until the boot enables them with the Master Audio objects (their
		/// Start reads the playlist controllers). The ambience handler's object starts the ambience
		/// playlist on the ambience controller.
		/// </summary>
		private static GameObject[] BuildAudioHandlers()
		{
			GameObject musicObject = new GameObject("__MusicHandler");
			musicObject.SetActive(false);
			MusicHandler music = musicObject.AddComponent<MusicHandler>();
			foreach (KeyValuePair<string, string> playlist in AudioContent.MusicPlaylists)
			{
				Fields.Set(music, playlist.Key, playlist.Value);
			}

			Fields.Set(music, "fadeOutCurve", AnimationCurve.Linear(0f, 1f, 1f, 0f));
			Fields.Set(music, "fadeInCurve", AnimationCurve.Linear(0f, 0f, 1f, 1f));
			Object.DontDestroyOnLoad(musicObject);

			GameObject ambienceObject = new GameObject("__AmbienceHandler");
			ambienceObject.SetActive(false);
			AmbienceHandler ambience = ambienceObject.AddComponent<AmbienceHandler>();
			foreach (KeyValuePair<string, string> clip in AudioContent.Ambiences)
			{
				Fields.Set(ambience, clip.Key, clip.Value);
			}

			PlayAmbiencePlaylist playAmbience = ambienceObject.AddComponent<PlayAmbiencePlaylist>();
			Fields.Set(playAmbience, "playlistName", AudioContent.AmbiencePlaylist);
			Fields.Set(playAmbience, "playAtStart", true);
			Object.DontDestroyOnLoad(ambienceObject);
			return new[] { musicObject, ambienceObject };
		}

		/// <summary>The Master Audio object with the zone-sound map, kept across scenes and inactive until enabled.</summary>
		public static MasterAudio BuildMasterAudioObject()
		{
			GameObject masterAudioObject = new GameObject("MasterAudio");
			masterAudioObject.SetActive(false);
			MasterAudio masterAudio = masterAudioObject.AddComponent<MasterAudio>();
			BuildZoneSounds(masterAudioObject);
			Object.DontDestroyOnLoad(masterAudioObject);
			return masterAudio;
		}

		/// <summary>
		/// The zone-sound map on <paramref name="masterAudioObject"/>: each of
		/// <see cref="AudioContent.ZoneSoundFamilies"/> plays the sound group of its name in every
		/// music zone.
		/// </summary>
		private static MasterAudioExtensions BuildZoneSounds(GameObject masterAudioObject)
		{
			MasterAudioExtensions.ZoneMappedSound[] mapped = new MasterAudioExtensions.ZoneMappedSound[AudioContent.ZoneSoundFamilies.Length];
			for (int i = 0; i < mapped.Length; i++)
			{
				MasterAudioExtensions.ZoneSound[] variations = new MasterAudioExtensions.ZoneSound[(int)MusicHandler.MusicZone.COUNT];
				for (int zone = 0; zone < variations.Length; zone++)
				{
					object sound = new MasterAudioExtensions.ZoneSound();
					Fields.Set(sound, "zone", (MusicHandler.MusicZone)zone);
					Fields.Set(sound, "soundName", AudioContent.ZoneSoundFamilies[i]);
					variations[zone] = (MasterAudioExtensions.ZoneSound)sound;
				}

				object family = new MasterAudioExtensions.ZoneMappedSound();
				Fields.Set(family, "familyName", AudioContent.ZoneSoundFamilies[i]);
				Fields.Set(family, "variations", variations);
				mapped[i] = (MasterAudioExtensions.ZoneMappedSound)family;
			}

			return Fields.Set(masterAudioObject.AddComponent<MasterAudioExtensions>(), "mappedSounds", mapped);
		}

		private static void BuildScreen(SysInit sysInit)
		{
			GameObject canvas = new GameObject("PreloadCanvas");
			canvas.AddComponent<Canvas>();
			CanvasGroup canvasGroup = canvas.AddComponent<CanvasGroup>();

			GameObject autoSaveMessage = new GameObject("AutoSaveMessage");
			autoSaveMessage.transform.SetParent(canvas.transform, false);
			CanvasGroup autoSaveGroup = autoSaveMessage.AddComponent<CanvasGroup>();

			LoadingBar loadingBar = BuildLoadingBar(canvas.transform);

			PreloadScreen preloadScreen = canvas.AddComponent<PreloadScreen>();
			Fields.Set(preloadScreen, "autoSaveMessage", autoSaveGroup);
			Fields.Set(preloadScreen, "loadingBar", loadingBar.GetComponent<CanvasGroup>());

			Preloader preloader = canvas.AddComponent<Preloader>();
			Fields.Set(preloader, "canvasGroup", canvasGroup);
			Fields.Set(preloader, "loadingBar", loadingBar);
			Fields.Set(preloader, "systemInitializer", sysInit);
			Fields.Set(preloader, "preloadScreen", preloadScreen);
		}

		/// <summary>
		/// A loading bar under <paramref name="parent"/>: two sliders filling from the middle, its
		/// animator and a canvas group to fade it. It follows the current loadable.
		/// </summary>
		public static LoadingBar BuildLoadingBar(Transform parent)
		{
			GameObject barObject = new GameObject("LoadingBar");
			barObject.transform.SetParent(parent, false);
			barObject.AddComponent<CanvasGroup>();
			Animator animator = barObject.AddComponent<Animator>();
			animator.runtimeAnimatorController = UiContent.LoadingBarController;

			LoadingBar bar = barObject.AddComponent<LoadingBar>();
			Fields.Set(bar, "leftSlider", Slider(barObject.transform, "LeftSlider"));
			Fields.Set(bar, "rightSlider", Slider(barObject.transform, "RightSlider"));
			Fields.Set(bar, "startAnimationTrigger", MenuParts.Trigger(animator, UiContent.StartTrigger));
			Fields.Set(bar, "stopAnimationTrigger", MenuParts.Trigger(animator, UiContent.StopTrigger));
			Fields.Set(bar, "doneAnimationName", UiContent.DoneState);
			Fields.Set(bar, "useLoadable", true);
			return bar;
		}

		private static Slider Slider(Transform parent, string name)
		{
			GameObject sliderObject = new GameObject(name);
			sliderObject.transform.SetParent(parent, false);
			return sliderObject.AddComponent<Slider>();
		}
	}
}
