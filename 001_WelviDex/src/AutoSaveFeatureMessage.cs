/*
 * Sets a TextMeshProUGUI to the translation of the key from GetKey, once in Start and again on
 * each language change until the object is destroyed.
 */
using SmartLocalization;
using TMPro;
using UnityEngine;
using UnityEngine.UI;


public class AutoSaveFeatureMessage : MonoBehaviour {
    private TextMeshProUGUI text;
    private string key;

    private void Start() {
        this.text = this.GetComponent<TextMeshProUGUI>();
        this.key = this.GetKey();

        this.Translate(LanguageManager.Instance);
        LocalizationUtility.SubscribeToLanguageChanged(this.Translate);
    }

    private void OnDestroy() {
        LocalizationUtility.UnsubscribeFromLanguageChanged(this.Translate);
    }

    public void Translate(LanguageManager languageManager) {
        // Leaves the text untouched when the component is missing or the key is null or empty.
        if (this.text != null && !string.IsNullOrEmpty(this.key)) {
            this.text.text = this.key.Translate();
        }
    }

    private string GetKey() {
        return string.Empty;
    }
}
