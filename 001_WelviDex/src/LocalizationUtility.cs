/*
 * A static wrapper over SmartLocalization's LanguageManager. It translates keys, switches
 * languages, loads the first language only once, and relays language changes to any number of
 * subscribers through its own event.
 */
using System;

using WelviDex.Logger;
using SmartLocalization;

public static class LocalizationUtility{
  public static bool HasLoadedInitialLanguage { get; private set;} = false;

  static bool hasSubscribed = false;
  static event Action<LanguageManager> OnLanguageChanged;

  public static string Translate(this string key){
    string localizedText = LanguageManager.Instance.GetTextValue(key);

    // Null or empty text counts as missing. The key is logged and "Missing Key: key" is returned,
    // so the gap shows on screen instead of blank text.
    if(string.IsNullOrEmpty(localizedText) == true){
      Logger.Log($"[Localization] Missing Key: {key}");
      
      return $"Missing Key: {key}";
    }

    return localizedText;
  }

  public static void SubscribeToLanguageChanged(Action<LanguageManager> subscriber){
    SubscribeInternalIfNeeded();

    OnLanguageChanged += subscriber;
  }

  public static void UnsubscribeFromLanguageChanged(Action<LanguageManager> subscriber){
    OnLanguageChanged -= subscriber;
  }

  static void SubscribeInternalIfNeeded(){
    if(hasSubscribed == false){
      // This is assigned, not added, and only once. The first subscription replaces whatever
      // handler LanguageManager held, and later subscriptions only join the local event.
      LanguageManager.Instance.OnChangeLanguage = (ChangeLanguageEventHandler) OnInternalLanguageChanged;
      hasSubscribed = true;
    }
  }

  public static void LoadInitialLanguage(string languageCode){
    // Later calls are ignored even with a different code; ChangeLanguage switches the language
    // afterwards.
    if(HasLoadedInitialLanguage == true){
      return;
    }

    ChangeLanguage(languageCode);
    HasLoadedInitialLanguage = true;
  }

  public static void ChangeLanguage(string languageCode){
    LanguageManager.Instance.ChangeLanguage(languageCode);
  }

  static void OnInternalLanguageChanged(LanguageManager thisLanguageManager){
    if(OnLanguageChanged != null){
      OnLanguageChanged(thisLanguageManager);
    }
  }
}
