using UnityEngine;
using TMPro;

/// <summary>
/// TextMesh Pro counterpart of LocalizedText, with the same key handling.
/// </summary>
public class LocalizedTextMeshProText : MonoBehaviour
{
    /// <summary>
    /// The text used, if no text is assigned
    /// </summary>
    private TextMeshProUGUI text;
    /// <summary>
    /// The key for the localization
    /// </summary>
    private string key;

    /// <summary>
    /// The key is taken from the initial text once, then replaced with its translation.
    /// </summary>
    private void OnEnable()
    {
        this.key = GetKey();

        Translate(SmartLocalization.LanguageManager.Instance);
        LocalizationUtility.SubscribeToLanguageChanged(Translate);
    }

    /// <summary>
    /// Unsubscribes so disabled objects miss no language-change work.
    /// </summary>
    private void OnDisable()
    {
        LocalizationUtility.UnsubscribeFromLanguageChanged(Translate);
    }

    /// <summary>
    /// Translates the text using language manager
    /// </summary>
    public void Translate(SmartLocalization.LanguageManager languageManager)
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
        // Returning the cached key keeps the translated text from becoming the key after
        // re-enabling.
        if (!string.IsNullOrEmpty(key))
        {
            return key;
        }

        // Empty when no TextMeshProUGUI exists; Translate then skips.
        string text = string.Empty;

        // Try to get the normal text component first
        this.text = GetComponent<TextMeshProUGUI>();

        if (this.text != null && string.IsNullOrEmpty(key))
        {
            text = this.text.text;
        }

        return text;
    }
}
