/*
 * Closes the map from either a button click or a UI cancel event.
 */
using InControl;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class MapBackButton : MonoBehaviour, ICancelHandler {
	[SerializeField] Interface.MenuScreen menuScreen;

	Button button;

	void Awake() {
		button = GetComponent<Button>();

		button.onClick.AddListener(Resume);
	}

	public void OnCancel(BaseEventData eventData) {
		Resume();
	}

	void Resume() {
		// The screen is hidden only if PauseHandler reports a resume; the cursor is hidden
		// regardless.
		if(Singleton<PauseHandler>.Instance.ResumeCurrent()) {
			if(menuScreen != null) {
				menuScreen.Hide();
			}
		}
		CursorUtility.HideCursor();
	}
}
