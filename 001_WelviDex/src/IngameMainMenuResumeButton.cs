/*
 * Button that, when clicked, resumes the current pause and then hides the mouse cursor, in the
 * order the listeners are added.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class IngameMainMenuResumeButton : MonoBehaviour
{
	private Button button;
	
	private void Awake()
	{
		button = GetComponent<Button>();
		button.onClick.AddListener(() => Singleton<PauseHandler>.Instance.ResumeCurrent());
		button.onClick.AddListener(() => CursorUtility.HideCursor());
	}
}
