/*
 * Fills itemContainer with one button per registered console command; clicking a button sends the
 * command's name, without arguments, through CLog.LogCommand. Start reads the CLog instance
 * directly, so the console has to exist by then, and commands registered after Start get no
 * button. The buttons are linked by explicit navigation into a vertical chain, with left and right
 * going to selectLeft and selectRight. SetItems is subscribed to OnToggle, so the buttons become
 * interactable only while the console is shown.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CLogCommands : MonoBehaviour
{
	public GameObject itemContainer;
	public GameObject buttonPrefab;
	
	public Selectable selectLeft;
	public Selectable selectRight;

	public bool generateCommandButtons = true;

	List<GameObject> buttons;

	private void Start()
	{
		buttons = new List<GameObject>();

		if (generateCommandButtons)
		{
			// The list was just created empty, so this is true whenever the repository holds at
			// least one command.
			if (buttons.Count != Singleton<CLog>.Instance.Repo.Count)
			{
				ClearButtons();
				GenerateButtons();
			}
		}

		SetItems(false);
		Singleton<CLog>.Instance.OnToggle += SetItems;
	}

	private void Update()
	{
	}

	void ClearButtons()
	{
		foreach (var item in buttons)
			DestroyImmediate(item);
	}

	void GenerateButtons()
	{
		int i = 0;
		foreach (var key in Singleton<CLog>.Instance.Repo.Keys)
		{
			var button = AddButton(key);

			// For each new button, the new one points up to the previous button, and the previous
			// button is rebuilt with its old up target plus a down link; for A, B, C this gives
			// A→B down, B up A and down C, and C up B.
			if (i > 0)
			{
				var prevButton = buttons[i - 1].GetComponent<Button>();
				button.navigation = new Navigation()
				{
					mode = Navigation.Mode.Explicit,
					selectOnUp = prevButton,
					selectOnLeft = selectLeft,
					selectOnRight = selectRight,
				};
				prevButton.navigation = new Navigation()
				{
					mode = Navigation.Mode.Explicit,
					selectOnUp = prevButton.navigation.selectOnUp,
					selectOnDown = button,
					selectOnLeft = selectLeft,
					selectOnRight = selectRight,
				};
			}

			buttons.Add(button.gameObject);
			i++;
		}
	}

	Button AddButton(string command)
	{
		GameObject buttonInstance = Instantiate(buttonPrefab, Vector3.zero, Quaternion.identity);
		buttonInstance.transform.SetParent(itemContainer.transform, false);
		buttonInstance.GetComponentInChildren<Text>().text = command;

		Button button = buttonInstance.GetComponent<Button>();
		// Each lambda captures its own command parameter, so every button sends its own name.
		button.onClick.AddListener(() => CLog.LogCommand(command));

		return button;
	}

	/// <summary>
	/// All child selectables start disabled, and are turned on and off as the console opens and
	/// closes: the CanvasGroups that CLog's SetChildren switches can't turn on a Selectable that is
	/// switched off itself.
	/// </summary>
	void SetItems(bool value)
	{
		var selectables = GetComponentsInChildren<Selectable>();
		foreach (var selectable in selectables)
			selectable.interactable = value;
	}
}
