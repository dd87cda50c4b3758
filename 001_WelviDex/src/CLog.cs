/*
 * Runs an in-game console: it takes Unity log messages and InControl logger messages, formats each
 * one as a rich-text line with a colored tag and a timestamp, and hands the line to OnLog
 * subscribers. Typed commands are split into a name and arguments, run through the CLogRepository,
 * and their returned text is logged the same way. Update polls a CLogActionSet each frame to open
 * or close the panel, move focus to the scrollbar, and walk the command history. Before any
 * formatting, OnDeepLog passes the untouched Unity message to the file logger.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using WelviDex.Extensions;
using InControl;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[Prefab("__CLog", true)]
public class CLog : Singleton<CLog>
{
	const string LOG_COLOR_HEX_STRING = "#9F9F9FFF";
	const string WARNING_COLOR_HEX_STRING = "#F1EE67FF";
	const string ERROR_COLOR_HEX_STRING = "#F16F67FF";
	const string EXCEPTION_COLOR_HEX_STRING = "#F16F67FF";
	const string ASSERT_COLOR_HEX_STRING = "#67E6F1FF";
	const string TIME_COLOR_HEX_STRING = "#A8BCCAFF";

	CLogActionSet actionSet;

	public InputControlType toggleControl;
	public Key toggleKey;

	public GameObject defaultSelection;
	public CanvasGroup logPanel;
	public Canvas canvas;
	public bool showAtStart;

	LinkedListNode<string> currentNode;
	LinkedList<string> commandHistory;
	InputField inputField;
	GameObject objectSelectedAtToggle;

	CLogRepository repo;
	CLogFileLogger fileLogger;

	CanvasGroup[] childSelectables;
	GameObject lastSelection;

	public event Action<CLogEntry> OnLog;
	public event Action<string, string, LogType> OnDeepLog;
	public event Action OnAfterLog;
	public event Action OnClear;
	public event Action OnAfterClear;
	public event Action<bool> OnToggle;

	readonly List<string> blacklist = new List<string>()
	{
		"Skipping profile frame",
		"Sending message header failed",
		"There are no audio listeners in the scene. Please ensure there is always one audio listener in the scene",
	};

	public CLogRepository Repo { get { return repo; } }

	bool IsShowing { get { return logPanel != null && logPanel.alpha > 0; } }

	/// <summary>
	/// The repository is built in the constructor, so Repo is not null even before Awake runs.
	/// </summary>
	public CLog()
	{
		repo = new CLogRepository();
	}

	protected override void Awake()
	{
		base.Awake();

		inputField = GetComponentInChildren<InputField>(true);
		commandHistory = new LinkedList<string>();
		actionSet = new CLogActionSet();
		SetupBindings();

		fileLogger = new CLogFileLogger(this);

		// Each child Selectable gets a CanvasGroup, so SetChildren can switch all of them at once;
		// Start then turns them all off.
		var selectables = GetComponentsInChildren<Selectable>();
		childSelectables = new CanvasGroup[selectables.Length];
		for (int i = 0; i < selectables.Length; i++)
			childSelectables[i] = selectables[i].GetOrAddComponent<CanvasGroup>();
	}

	private void Start()
	{
		SetChildren(false);
	}

	public void OnEnable()
	{
		Application.logMessageReceived += OnDebugLogMessageReceived;
		InControl.Logger.OnLogMessage += OnLoggerMessage;
	}

	public void OnDisable()
	{
		Application.logMessageReceived -= OnDebugLogMessageReceived;
		InControl.Logger.OnLogMessage -= OnLoggerMessage;
	}

	private void SetupBindings()
	{
		actionSet.Toggle.AddDefaultBinding(toggleKey);
		actionSet.Toggle.AddDefaultBinding(toggleControl);
	}

	/// <summary>
	/// Logs the command to the console if it is present.
	/// </summary>
	/// <param name="input"> The command followed by its arguments. </param>
	public static void LogCommand(string input)
	{
		if (Instance == null)
			return;

		Instance.InternalLogCommand(input);
	}

	public void Clear()
	{
		RaiseOnClear();
		RaiseOnAfterClear();
	}

	void AddToHistory(string command)
	{
		// Only a repeat of the newest entry is skipped: with history [a, b], entering b adds
		// nothing, and entering a gives [a, b, a].
		if (commandHistory.Last != null)
		{
			if (commandHistory.Last.Value != command)
				commandHistory.AddLast(command);
		}
		else
			commandHistory.AddLast(command);
	}

	void InternalLogCommand(string input)
	{
		if (string.IsNullOrEmpty(input))
			return;

		// Resetting the node makes the next history key start again from an end of the list.
		currentNode = null;
		// History keeps the input before it is trimmed.
		AddToHistory(input);

		input = input.TrimStart(' ').TrimEnd(' ');
		var command = string.Empty;
		var args = new string[] {};

		// Only the first space splits the command from its arguments, and the argument string
		// keeps its leading space.
		int index = input.IndexOf(' ');
		if (index == -1)
		{
			command = input;
		}
		else
		{
			command = input.Substring(0, index);
			string argString = input.Substring(index, input.Length - index);
			// Example: `say "hi there" now` gives the command "say" and the argument string ` "hi
			// there" now`, which GetArgs turns into ["hi there", "now"].
			args = GetArgs(argString);
		}

		// Matching is case-insensitive because the repository lowercases names; an empty or null
		// result from the command logs nothing.
		if (Repo.HasCommand(command))
			InternalLog(Repo.Execute(command, args));
		else
			InternalLog("Invalid Command: " + input);
	}

	string[] GetArgs(string argString)
	{
		// Splitting on quotes puts quoted text at the odd indexes, so it is kept whole; even
		// pieces are split on spaces with empty entries dropped.
		return argString
			.Split('\"')
			.Select((element, index) => index % 2 == 0 ? element.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries) : new string[] { element })
			.SelectMany(element => element)
			.ToArray();
	}

	void InternalLog(string input)
	{
		if (string.IsNullOrEmpty(input))
			return;

		// The time is DateTime.Now.TimeOfDay, formatted as a TimeSpan.
		input = string.Format("<color={0}>[{1}]</color> {2}", TIME_COLOR_HEX_STRING, DateTime.Now.TimeOfDay, input);
		RaiseOnLog(new CLogEntry(input));
		RaiseOnAfterLog();
	}

	void OnDebugLogMessageReceived(string logString, string stackTrace, LogType type)
	{
		// Blacklisted lines are dropped whenever their text contains an entry, whatever their
		// type.
		if (IsBlacklisted(type, logString))
			return;

		// invoke logger
		RaiseOnDeepLog(logString, stackTrace, type);

		string tag = string.Empty;
		string tagColor = "#FFFFFFFF";

		switch (type)
		{
			case LogType.Log:
				{
					tag = "Log";
					tagColor = LOG_COLOR_HEX_STRING;
				}
				break;
			case LogType.Warning:
				{
					tag = "Warning";
					tagColor = WARNING_COLOR_HEX_STRING;
				}
				break;
			case LogType.Error:
				{
					tag = "Error";
					tagColor = ERROR_COLOR_HEX_STRING;
				}
				break;
			case LogType.Exception:
				{
					tag = "Exception";
					tagColor = EXCEPTION_COLOR_HEX_STRING;
					// Only exceptions show their stack trace in the console line.
					logString += "\n" + stackTrace;
				}
				break;
			case LogType.Assert:
				{
					tag = "Assert";
					tagColor = ASSERT_COLOR_HEX_STRING;
				}
				break;
			default:
				// left blank.
				break;
		}

		// An unknown type gives a white tag with empty text, "[]".
		var tagString = string.Format("<color={0}>[{1}]</color>", tagColor, tag);
		InternalLog(string.Format("{0} {1}", tagString, logString));
	}

	private bool IsBlacklisted(LogType type, string logString)
	{
		foreach (var item in blacklist)
		{
			if (logString.Contains(item))
				return true;
		}
		return false;
	}

	private void OnLoggerMessage(LogMessage message)
	{
		// InControl messages get only the timestamp, with no tag and no blacklist check.
		InternalLog(message.text);
	}

	void Update()
	{
		HandleToggle();
		HandleCheat();
		HandleFocus();

		// History browsing only works while the panel is visible.
		if (IsShowing)
			HandleCommandSelection();
	}

	private void HandleCheat()
	{
		if (actionSet.Cheat.WasPressed)
			WelviDex.Logger.Logger.Log("Cheat enabled!");
	}

	void HandleFocus()
	{
		// lastSelection holds state: when null, focus moves to the scrollbar, and when set, focus
		// returns to the stored object and the field is cleared.
		if (actionSet.Focus.WasPressed && IsShowing)
		{
			if (lastSelection == null)
			{
				lastSelection = EventSystem.current.currentSelectedGameObject;
				EventSystem.current.SetSelectedGameObject(FindObjectOfType<CLogScrollbar>().gameObject);
			}
			else
			{
				EventSystem.current.SetSelectedGameObject(lastSelection);
				lastSelection = null;
			}
		}
	}

	void HandleCommandSelection()
	{
		var commandSelecting = actionSet.PreviousCommand.WasPressed || actionSet.NextCommand.WasPressed;

		if (actionSet.PreviousCommand.WasPressed)
		{
			// Previous starts at the newest entry and Next at the oldest; both stop at the ends
			// rather than wrapping.
			if (currentNode == null)
				currentNode = commandHistory.Last;
			else if (currentNode.Previous != null)
				currentNode = currentNode.Previous;
		}
		else if (actionSet.NextCommand.WasPressed)
		{
			if (currentNode == null)
				currentNode = commandHistory.First;
			else if (currentNode.Next != null)
				currentNode = currentNode.Next;
		}

		if (commandSelecting && currentNode != null)
			inputField.text = currentNode.Value;
	}

	void HandleToggle()
	{
		if (actionSet.Toggle.WasPressed)
		{
			// ToggleConsole changes the alpha first, so IsShowing already gives the new state
			// here.
			ToggleConsole();
			SetChildren(IsShowing);

			if (IsShowing && EventSystem.current != null)
			{
				inputField.text = string.Empty;
				StartCoroutine(DeferredActivateInputField());
			}
		}
	}

	IEnumerator DeferredActivateInputField()
	{
		// Activation waits one frame after the field has been cleared and its children made
		// interactable.
		yield return 0;
		inputField.ActivateInputField();
	}

	void SetChildren(bool value)
	{
		for (int i = 0; i < childSelectables.Length; i++)
		{
			var selectable = childSelectables[i];
			selectable.interactable = value;
			selectable.blocksRaycasts = value;
		}
	}

	void ToggleConsole()
	{
		// Every read of IsShowing after this line sees the new alpha, so interactability, raycasts
		// and the canvas follow the new state.
		logPanel.alpha = IsShowing ? 0 : 1;
		logPanel.interactable = IsShowing;
		logPanel.blocksRaycasts = IsShowing;
		canvas.enabled = IsShowing;

		if (EventSystem.current != null)
		{
			// The selection is saved when the console opens and put back when it closes.
			if (IsShowing)
				objectSelectedAtToggle = EventSystem.current.currentSelectedGameObject;
			else
				EventSystem.current.SetSelectedGameObject(objectSelectedAtToggle);
		}

		RaiseOnToggle(IsShowing);
	}

	void RaiseOnToggle(bool value)
	{
		// Each Raise helper checks for subscribers, because invoking a null event would throw.
		if (OnToggle != null)
			OnToggle(value);
	}

	void RaiseOnClear()
	{
		if (OnClear != null)
			OnClear();
	}

	void RaiseOnAfterClear()
	{
		if (OnAfterClear != null)
			OnAfterClear();
	}

	void RaiseOnLog(CLogEntry value)
	{
		if (OnLog != null)
			OnLog(value);
	}

	void RaiseOnAfterLog()
	{
		if (OnAfterLog != null)
			OnAfterLog();
	}

	void RaiseOnDeepLog(string logString, string stackTrace, LogType type)
	{
		if (OnDeepLog != null)
			OnDeepLog(logString, stackTrace, type);
	}
}
