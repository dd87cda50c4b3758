// Stand-in for Smart Localization: the language manager, serving the languages and texts the host or a test registered (see SmartLocalizationHost).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SmartLocalization
{
	/// <summary>
	/// The loaded language and its key → text table. Made on first use of <see cref="Instance"/>,
	/// when it loads the first registered language; <see cref="ChangeLanguage(string)"/> loads
	/// another and calls <see cref="OnChangeLanguage"/>.
	/// </summary>
	public class LanguageManager : MonoBehaviour
	{
		private static LanguageManager instance;
		private static bool dontDestroyOnLoad;

		/// <summary>Called after each change of language.</summary>
		[NonSerialized] public ChangeLanguageEventHandler OnChangeLanguage;

		[NonSerialized] private SmartCultureInfo loadedCulture;
		[NonSerialized] private Dictionary<string, string> loadedTexts = new Dictionary<string, string>();

		/// <summary>The manager, made (on a "LanguageManager" object) on first use.</summary>
		public static LanguageManager Instance
		{
			get
			{
				if (instance == null)
				{
					GameObject home = new GameObject("LanguageManager");
					instance = home.AddComponent<LanguageManager>();
					if (dontDestroyOnLoad)
					{
						DontDestroyOnLoad(home);
					}

					instance.LoadDefaultLanguage();
				}

				return instance;
			}
		}

		/// <summary>Keeps the manager's object across scene loads (now, and when it is made later).</summary>
		public static void SetDontDestroyOnLoad()
		{
			dontDestroyOnLoad = true;
			if (instance != null)
			{
				DontDestroyOnLoad(instance.gameObject);
			}
		}

		/// <summary>The code of the loaded language (null while none is).</summary>
		public string LoadedLanguage
		{
			get { return loadedCulture == null ? null : loadedCulture.languageCode; }
		}

		/// <summary>The text of <paramref name="key"/> in the loaded language, or null where it has none.</summary>
		public string GetTextValue(string key)
		{
			string text;
			if (key != null && loadedTexts.TryGetValue(key, out text))
			{
				return text;
			}

			return null;
		}

		/// <summary>The supported languages, in the order they were registered.</summary>
		public List<SmartCultureInfo> GetSupportedLanguages()
		{
			return SmartLocalizationHost.Cultures();
		}

		/// <summary>The supported language of that code, or null.</summary>
		public SmartCultureInfo GetCultureInfo(string languageCode)
		{
			return SmartLocalizationHost.Find(languageCode);
		}

		/// <summary>Loads the language (if supported) and calls <see cref="OnChangeLanguage"/>.</summary>
		public void ChangeLanguage(SmartCultureInfo cultureInfo)
		{
			if (cultureInfo == null)
			{
				Debug.LogError("LanguageManager.ChangeLanguage: the culture is null");
				return;
			}

			ChangeLanguage(cultureInfo.languageCode);
		}

		/// <summary>Loads the language of that code (if supported) and calls <see cref="OnChangeLanguage"/>.</summary>
		public void ChangeLanguage(string languageName)
		{
			SmartCultureInfo culture = SmartLocalizationHost.Find(languageName);
			if (culture == null)
			{
				Debug.LogError("LanguageManager.ChangeLanguage: the language \"" + languageName + "\" is not supported");
				return;
			}

			Load(culture);
			if (OnChangeLanguage != null)
			{
				OnChangeLanguage(this);
			}
		}

		private void OnDestroy()
		{
			OnChangeLanguage = null;
			if (instance == this)
			{
				instance = null;
			}
		}

		/// <summary>Loads the first registered language, where none is loaded yet.</summary>
		internal void LoadDefaultLanguage()
		{
			if (loadedCulture != null)
			{
				return;
			}

			List<SmartCultureInfo> cultures = SmartLocalizationHost.Cultures();
			if (cultures.Count > 0)
			{
				Load(cultures[0]);
			}
		}

		private void Load(SmartCultureInfo culture)
		{
			loadedCulture = culture;
			loadedTexts = new Dictionary<string, string>(SmartLocalizationHost.Texts(culture.languageCode));
		}

		/// <summary>The manager if one exists, without making one.</summary>
		internal static LanguageManager Existing
		{
			get { return instance; }
		}

		/// <summary>Forgets the manager and the keep-across-loads flag.</summary>
		internal static void Forget()
		{
			instance = null;
			dontDestroyOnLoad = false;
		}
	}
}
