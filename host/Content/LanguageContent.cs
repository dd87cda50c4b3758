using System.Collections.Generic;
using SmartLocalization;

namespace Host
{
	/// <summary>
	/// The language data: English (the settings' default language, "en") with a text for each key
	/// the code translates by name.
	/// </summary>
	public static class LanguageContent
	{
		public static readonly Dictionary<string, string> English = new Dictionary<string, string>
		{
			{ "MENU_RESUME", "Resume" },
			{ "MODAL_OK", "OK" },
			{ "MODAL_YES", "Yes" },
			{ "MODAL_NO", "No" },
			{ "MODAL_CONTINUE", "Continue" },
			{ "MODAL_EXIT", "Exit" },
			{ "MODAL_GENERAL_CONTROLLER_DISCONNECTED", "The controller was disconnected." },
			{ "MODAL_RETURNTOMAINMENU_LABEL", "Return to the main menu? Unsaved progress will be lost." },
			{ "MODAL_STARTING_NEW_GAME_OVERRIDE_LABEL", "Starting a new game overwrites your saved game. Continue?" },
			{ "MODAL_UNAVAILABLE_CLOUD_SERVICE_LABEL", "The cloud save service is unavailable." },
			{ "NOTIFICATION_CONNECTION_ESTABLISHED", "Connection established" },
			{ "NOTIFICATION_CONNECTION_LOST", "Connection lost" },
			{ "NOTIFICATION_SIGNED_OUT", "Signed out" },
			{ "MAP_NORTH", "N" },
			{ "MAP_EAST", "E" },
			{ "MAP_SOUTH", "S" },
			{ "MAP_WEST", "W" },
		};

		public static void Register()
		{
			SmartLocalizationHost.RegisterLanguage(new SmartCultureInfo("en", "English", "English", false), English);
		}
	}
}
