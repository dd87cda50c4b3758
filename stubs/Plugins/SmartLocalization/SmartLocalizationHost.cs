// Stand-in for Smart Localization: THE HOST'S CONTROLS. The language data the built game would hold, as the host or a test registers it. The game's own code never calls these.
using System;
using System.Collections.Generic;

namespace SmartLocalization
{
	/// <summary>
	/// The host's side of the Smart Localization stand-in: the supported languages and their texts.
	/// </summary>
	public static class SmartLocalizationHost
	{
		private static readonly List<SmartCultureInfo> cultures = new List<SmartCultureInfo>();
		private static readonly Dictionary<string, Dictionary<string, string>> texts = new Dictionary<string, Dictionary<string, string>>();

		/// <summary>
		/// Registers (or replaces) a supported language and its key → text table. The first
		/// language registered is the one the manager loads when it is made.
		/// </summary>
		public static void RegisterLanguage(SmartCultureInfo culture, IDictionary<string, string> keyToText)
		{
			if (culture == null || culture.languageCode == null)
			{
				throw new ArgumentNullException("culture");
			}

			int index = cultures.FindIndex(c => c.languageCode == culture.languageCode);
			if (index >= 0)
			{
				cultures[index] = culture;
			}
			else
			{
				cultures.Add(culture);
			}

			texts[culture.languageCode] = keyToText == null ? new Dictionary<string, string>() : new Dictionary<string, string>(keyToText);

			LanguageManager manager = LanguageManager.Existing;
			if (manager != null)
			{
				manager.LoadDefaultLanguage();
			}
		}

		/// <summary>Forgets every language and the manager: a fresh start.</summary>
		public static void Reset()
		{
			cultures.Clear();
			texts.Clear();
			LanguageManager.Forget();
		}

		internal static List<SmartCultureInfo> Cultures()
		{
			return new List<SmartCultureInfo>(cultures);
		}

		internal static SmartCultureInfo Find(string languageCode)
		{
			return cultures.Find(c => c.languageCode == languageCode);
		}

		internal static Dictionary<string, string> Texts(string languageCode)
		{
			Dictionary<string, string> table;
			return texts.TryGetValue(languageCode, out table) ? table : new Dictionary<string, string>();
		}
	}
}
