using System.Collections.Generic;
using SmartLocalization;

namespace Host
{
	/// <summary>
	/// The language data: English (the settings' default language, "en", registered first), French
	/// and German, each with a text for every key the code translates by name and the keys the
	/// scenes' localized texts hold.
	/// </summary>
	public static class LanguageContent
	{
		public static readonly SmartCultureInfo EnglishCulture = new SmartCultureInfo("en", "English", "English", false);
		public static readonly SmartCultureInfo FrenchCulture = new SmartCultureInfo("fr", "French", "français", false);
		public static readonly SmartCultureInfo GermanCulture = new SmartCultureInfo("de", "German", "Deutsch", false);

		/// <summary>Each key with its English, French and German text.</summary>
		private static readonly string[,] Texts =
		{
			{ "MENU_RESUME", "Resume", "Reprendre", "Fortsetzen" },
			{ "MODAL_OK", "OK", "OK", "OK" },
			{ "MODAL_YES", "Yes", "Oui", "Ja" },
			{ "MODAL_NO", "No", "Non", "Nein" },
			{ "MODAL_CONTINUE", "Continue", "Continuer", "Weiter" },
			{ "MODAL_EXIT", "Exit", "Quitter", "Verlassen" },
			{ "MODAL_GENERAL_CONTROLLER_DISCONNECTED", "The controller was disconnected.", "La manette a été déconnectée.", "Der Controller wurde getrennt." },
			{ "MODAL_RETURNTOMAINMENU_LABEL", "Return to the main menu? Unsaved progress will be lost.", "Revenir au menu principal ? La progression non sauvegardée sera perdue.", "Zum Hauptmenü zurückkehren? Ungespeicherter Fortschritt geht verloren." },
			{ "MODAL_STARTING_NEW_GAME_OVERRIDE_LABEL", "Starting a new game overwrites your saved game. Continue?", "Une nouvelle partie écrase votre sauvegarde. Continuer ?", "Ein neues Spiel überschreibt deinen Spielstand. Fortfahren?" },
			{ "MODAL_UNAVAILABLE_CLOUD_SERVICE_LABEL", "The cloud save service is unavailable.", "Le service de sauvegarde en ligne est indisponible.", "Der Cloud-Speicherdienst ist nicht verfügbar." },
			{ "NOTIFICATION_CONNECTION_ESTABLISHED", "Connection established", "Connexion établie", "Verbindung hergestellt" },
			{ "NOTIFICATION_CONNECTION_LOST", "Connection lost", "Connexion perdue", "Verbindung verloren" },
			{ "NOTIFICATION_SIGNED_OUT", "Signed out", "Déconnecté", "Abgemeldet" },
			{ "NOTIFICATION_SAVING", "Saving", "Sauvegarde", "Speichern" },
			{ "MAP_NORTH", "N", "N", "N" },
			{ "MAP_EAST", "E", "E", "O" },
			{ "MAP_SOUTH", "S", "S", "S" },
			{ "MAP_WEST", "W", "O", "W" },
			{ "MENU_PRESS_ANY_BUTTON", "Press any button", "Appuyez sur une touche", "Beliebige Taste drücken" },
			{ "MENU_CONTINUE", "Continue", "Continuer", "Fortsetzen" },
			{ "MENU_NEW_GAME", "New Game", "Nouvelle partie", "Neues Spiel" },
			{ "MENU_OPTIONS", "Options", "Options", "Optionen" },
			{ "MENU_EXIT", "Exit", "Quitter", "Beenden" },
			{ "MENU_BACK", "Back", "Retour", "Zurück" },
			{ "MENU_SAVE", "Save", "Sauvegarder", "Speichern" },
			{ "MENU_RETURN_TO_MAIN_MENU", "Main menu", "Menu principal", "Hauptmenü" },
			{ "OPTIONS_GAMEPLAY", "Gameplay", "Jeu", "Spiel" },
			{ "OPTIONS_GRAPHICS", "Graphics", "Graphismes", "Grafik" },
			{ "OPTIONS_AUDIO", "Audio", "Audio", "Audio" },
			{ "OPTIONS_CONTROLS", "Controls", "Commandes", "Steuerung" },
			{ "OPTIONS_LANGUAGE", "Language", "Langue", "Sprache" },
			{ "OPTIONS_INVERT_Y", "Invert vertical camera", "Inverser la caméra verticale", "Vertikale Kamera umkehren" },
			{ "OPTIONS_COMPASS", "Compass", "Boussole", "Kompass" },
			{ "OPTIONS_RESOLUTION", "Resolution", "Résolution", "Auflösung" },
			{ "OPTIONS_FULLSCREEN", "Fullscreen", "Plein écran", "Vollbild" },
			{ "OPTIONS_VSYNC", "Vertical sync", "Synchronisation verticale", "Vertikale Synchronisation" },
			{ "OPTIONS_SHADOW_DISTANCE", "Shadow distance", "Distance des ombres", "Schattendistanz" },
			{ "OPTIONS_MASTER_VOLUME", "Master volume", "Volume général", "Gesamtlautstärke" },
			{ "OPTIONS_MUSIC_VOLUME", "Music volume", "Volume de la musique", "Musiklautstärke" },
			{ "OPTIONS_SFX_VOLUME", "Effects volume", "Volume des effets", "Effektlautstärke" },
			{ "AREA_CENTER", "The Center", "Le Centre", "Die Mitte" },
			{ "AREA_NORTH", "The North", "Le Nord", "Der Norden" },
			{ "AREA_EAST", "The East", "L'Est", "Der Osten" },
			{ "AREA_SOUTH", "The South", "Le Sud", "Der Süden" },
			{ "AREA_WEST", "The West", "L'Ouest", "Der Westen" },
			{ "AREA_DISCOVERED", "Discovered", "Découvert", "Entdeckt" },
			{ "AREA_ADDED_TO_MAP", "Added to the map", "Ajouté à la carte", "Zur Karte hinzugefügt" },
			{ "MENU_PAUSED", "Paused", "Pause", "Pausiert" },
			{ "TUTORIAL_MOVE", "Move", "Se déplacer", "Bewegen" },
			{ "TUTORIAL_JUMP", "Jump", "Sauter", "Springen" },
			{ "TUTORIAL_TRANSFORM", "Transform", "Se transformer", "Verwandeln" },
			{ "TUTORIAL_FLAP", "Flap your wings", "Battre des ailes", "Mit den Flügeln schlagen" },
			{ "TUTORIAL_BANK", "Bank", "S'incliner", "Neigen" },
			{ "TUTORIAL_FREELOOK", "Look around", "Regarder autour", "Umsehen" },
			{ "TUTORIAL_RESET_CAMERA", "Reset the camera", "Recentrer la caméra", "Kamera zurücksetzen" },
			{ "TUTORIAL_WHILE_JUMPING", "while jumping", "pendant un saut", "während eines Sprungs" },
			{ "TUTORIAL_WHILE_FLYING", "while flying", "en vol", "im Flug" },
			{ "OPTIONS_RESET_BINDINGS", "Reset to defaults", "Rétablir les valeurs par défaut", "Auf Standard zurücksetzen" },
		};

		/// <summary>
		/// Static field initializers run in text order, so these must stay below Texts. Placed
		/// above it, Column would find Texts null and throw.
		/// </summary>
		public static readonly Dictionary<string, string> English = Column(1);
		public static readonly Dictionary<string, string> French = Column(2);
		public static readonly Dictionary<string, string> German = Column(3);

		public static void Register()
		{
			// The dictionaries are already built here, because static fields are initialized
			// before the first call.
			SmartLocalizationHost.RegisterLanguage(EnglishCulture, English);
			SmartLocalizationHost.RegisterLanguage(FrenchCulture, French);
			SmartLocalizationHost.RegisterLanguage(GermanCulture, German);
		}

		/// <summary>
		/// Column 0 is the key, and 1 to 3 are English, French and German. The rectangular array
		/// makes every row supply all four.
		/// </summary>
		private static Dictionary<string, string> Column(int column)
		{
			Dictionary<string, string> texts = new Dictionary<string, string>();
			// GetLength(0) is the row count; with no rows each dictionary would be empty.
			for (int i = 0; i < Texts.GetLength(0); i++)
			{
				// Uses the indexer rather than Add, so a key listed twice keeps the last row's
				// text without an error.
				texts[Texts[i, 0]] = Texts[i, column];
			}

			return texts;
		}
	}
}
