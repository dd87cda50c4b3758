using UnityEngine;
using UnityEngine.UI;
using SmartLocalization;

/// <summary>
/// Class to localize the text using the language manager
/// </summary>
public class LocalizedText : MonoBehaviour
{
    /// <summary>
    /// The text used, if no text is assigned
    /// </summary>
    private Text text;
    /// <summary>
    /// The key for the localization
    /// </summary>
    private string key;

    /// <summary>
    /// The key is read once, from the text the component holds, and then replaced by its
    /// translation.
    /// </summary>
    private void OnEnable()
    {
        this.key = GetKey();

        // Translates at once and again on every language change while enabled.
        Translate(LanguageManager.Instance);
        LocalizationUtility.SubscribeToLanguageChanged(Translate);
    }

    /// <summary>
    /// Unsubscribes so disabled objects are not updated on language changes.
    /// </summary>
    private void OnDisable()
    {
        LocalizationUtility.UnsubscribeFromLanguageChanged(Translate);
    }

    /// <summary>
    /// Translates the text using language manager
    /// </summary>
    public void Translate(LanguageManager languageManager)
    {
        if (text != null)
        {
            text.text = LocalizationUtility.Translate(key);
        }
    }

    /// <summary>
    /// Determines what key to use when the text is localised
    /// </summary>
    public string GetKey()
    {
        // A key already read is reused, so re-enabling does not take the translated text as the
        // key.
        if (!string.IsNullOrEmpty(key))
        {
            return key;
        }

        // Empty when there is no Text component; Translate then does nothing.
        string text = string.Empty;

        // Try to get the normal text component first
        this.text = GetComponent<Text>();
        if (this.text != null && string.IsNullOrEmpty(key))
        {
            text = this.text.text;
        }

        return text;
    }
}
