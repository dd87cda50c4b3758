/*
 * Shows the name of the area the player is in, allowing areas to overlap by keeping the area keys
 * in entry order. Entering shows the passed translated name and appends the key. Exiting removes
 * the key and shows the translation of the earliest key still held, or nothing. Scene loads clear
 * the list, and language changes re-translate the earliest key.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using SmartLocalization;

public class MapAreaName : MonoBehaviour {
	[SerializeField]
	private TextMeshProUGUI areaNameText;

    private List<string> enteredAreaNames;

    private void Awake() {
        this.enteredAreaNames = new List<string>();
    }

	private void Start() {
        this.areaNameText.text = string.Empty;
		AreaNotification.OnEntered += OnAreaEntered;
        AreaNotification.OnExit += OnAreaExit;
        SceneManager.sceneLoaded += this.OnSceneLoaded;

        LocalizationUtility.SubscribeToLanguageChanged(OnLanguageChange);
	}
	
	private void OnDestroy() {
		AreaNotification.OnEntered -= OnAreaEntered;
        AreaNotification.OnExit -= OnAreaExit;
        SceneManager.sceneLoaded -= this.OnSceneLoaded;

        LocalizationUtility.UnsubscribeFromLanguageChanged(OnLanguageChange);
	}

	private void OnAreaEntered(string translatedName, string area, bool discovered) {
        this.areaNameText.text = translatedName;
        // Duplicates are kept, so entering the same area twice takes two exits, since Remove drops
        // one occurrence.
        enteredAreaNames.Add(area);
    }

    private void OnAreaExit(string area) {
        this.enteredAreaNames.Remove(area);

        if (enteredAreaNames.Count > 0) {
            // Index 0 is the oldest entry: enter A, enter B, exit B shows A; enter A, enter B,
            // exit A shows B.
            this.areaNameText.text = LanguageManager.Instance.GetTextValue(this.enteredAreaNames[0]);
        }
        else {
            this.areaNameText.text = string.Empty;
        }
    }

    private void OnSceneLoaded(Scene scene, LoadSceneMode loadSceneMode) {
        this.enteredAreaNames.Clear();
        this.areaNameText.text = string.Empty;
    }

    private void OnLanguageChange(LanguageManager languageManager) {
        if (enteredAreaNames.Count > 0) {
            this.areaNameText.text = LanguageManager.Instance.GetTextValue(this.enteredAreaNames[0]);
        }
        else {
            this.areaNameText.text = string.Empty;
        }
    }
}
