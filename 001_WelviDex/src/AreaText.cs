/*
 * On each area entry, shows the translated name, sets the map-notice and discovered-container
 * alphas, and fires the discovered animator trigger. The labels' authored text is treated as a
 * localization key: Awake saves it and writes the translation, and the language-change handler
 * re-translates from the saved keys. Both subscriptions made in Awake are removed in OnDestroy.
 */
using TMPro;
using UnityEngine;
using SmartLocalization;

public class AreaText : MonoBehaviour {
    [SerializeField]
    private TextMeshProUGUI areaText;

    [SerializeField]
    private TextMeshProUGUI mapText;

    [SerializeField]
    private TextMeshProUGUI discoveredText;

    [SerializeField]
    private AnimatorTrigger discoveredTrigger;

    [SerializeField]
    private CanvasGroup mapNotificationGroup;

    [SerializeField]
    private CanvasGroup discoveredContainerGroup;

    private string discoveredTextKey;
    private string mapTextKey;

    private void Awake() {
        AreaNotification.OnEntered += this.OnAreaEntered;

        // The keys must be read before the labels are overwritten; afterwards the text holds the
        // translation, not the key.
        this.discoveredTextKey = this.discoveredText.text;
        this.mapTextKey = this.mapText.text;

        this.discoveredText.text = this.discoveredTextKey.Translate();
        this.mapText.text = this.mapTextKey.Translate();

        LocalizationUtility.SubscribeToLanguageChanged(OnLanguageChanged);
    }

    private void OnDestroy() {
        AreaNotification.OnEntered -= this.OnAreaEntered;

        LocalizationUtility.UnsubscribeFromLanguageChanged(OnLanguageChanged);
    }

    private void OnLanguageChanged(LanguageManager thisLanguageManager) {
        this.discoveredText.text = this.discoveredTextKey.Translate();
        this.mapText.text = this.mapTextKey.Translate();
    }

    private void OnAreaEntered(string translatedName, string area, bool discovered) {
        if (this.mapNotificationGroup != null) {
            if (discovered == false) {
                this.mapNotificationGroup.alpha = 0f;
            }
            else {
                // The map notice shows only for a discovered area while the current level is
                // "overworld".
                this.mapNotificationGroup.alpha = Teleporter.CurrentLevel == "overworld" ? 1 : 0;
            }
        }

        if (this.discoveredContainerGroup != null) {
            this.discoveredContainerGroup.alpha = discovered ? 1 : 0;
        }

        this.areaText.text = translatedName;
        this.discoveredTrigger.SetTrigger();
    }
}
