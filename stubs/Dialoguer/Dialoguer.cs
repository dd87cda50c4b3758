// Stand-in for Dialoguer: the static front of the dialogue system (set-up, start, continue, end, events).
using System;
using DialoguerCore;
using DialoguerEditor;
using UnityEngine;
using WelviDex.Promises;

/// <summary>
/// Called once a dialogue started with it has ended.
/// </summary>
public delegate void DialoguerCallback();

/// <summary>
/// The game's door to the dialogue system: loads the dialogue data from Resources, starts a dialogue
/// by id and moves it on when the player continues. Listeners follow the dialogue through
/// <see cref="events"/>, which exists once the system is set up.
/// </summary>
public static class Dialoguer
{
	/// <summary>The Resources path of the dialogue data (a DialogueEditorMasterObjectWrapper).</summary>
	private const string DataPath = "dialoguer_data_object";

	/// <summary>Whether the dialogue data is loaded and dialogues can run.</summary>
	public static bool ready { get; private set; }

	/// <summary>The events of the running dialogue; made anew by each set-up, null before the first.</summary>
	public static DialoguerEvents events { get; private set; }

	/// <summary>
	/// Loads the dialogue data and sets the system up. Throws when no dialogue data is registered.
	/// </summary>
	public static void Initialize()
	{
		Setup(Resources.Load(DataPath, typeof(DialogueEditorMasterObjectWrapper)) as DialogueEditorMasterObjectWrapper);
	}

	/// <summary>
	/// Loads the dialogue data asynchronously; the promise resolves once the system is ready and is
	/// rejected when no dialogue data is registered.
	/// </summary>
	public static IPromise InitializeAsync()
	{
		Promise promise = new Promise();
		ResourceRequest request = Resources.LoadAsync<DialogueEditorMasterObjectWrapper>(DataPath);
		request.completed += operation =>
		{
			try
			{
				Setup(request.asset as DialogueEditorMasterObjectWrapper);
			}
			catch (Exception ex)
			{
				promise.Reject(ex);
				return;
			}

			promise.Resolve();
		};
		return promise;
	}

	public static void StartDialogue(DialoguerDialogues dialogue)
	{
		StartDialogue((int)dialogue, null);
	}

	public static void StartDialogue(DialoguerDialogues dialogue, DialoguerCallback callback)
	{
		StartDialogue((int)dialogue, callback);
	}

	public static void StartDialogue(int dialogueId)
	{
		StartDialogue(dialogueId, null);
	}

	/// <summary>
	/// Starts the dialogue with that id; <paramref name="callback"/> is called when it ends. A dialogue
	/// still running is ended first.
	/// </summary>
	public static void StartDialogue(int dialogueId, DialoguerCallback callback)
	{
		if (!ready)
		{
			Debug.LogError("Dialoguer: StartDialogue(" + dialogueId + ") before Dialoguer was initialized.");
			return;
		}

		DialoguerDialogueManager.StartDialogue(dialogueId, callback);
	}

	/// <summary>Continues the running dialogue with the first choice.</summary>
	public static void ContinueDialogue()
	{
		ContinueDialogue(0);
	}

	/// <summary>Continues the running dialogue with the choice at that position.</summary>
	public static void ContinueDialogue(int choice)
	{
		if (!ready)
		{
			return;
		}

		DialoguerDialogueManager.ContinueDialogue(choice);
	}

	/// <summary>Ends the running dialogue at once (onInstantlyEnded, then its callback).</summary>
	public static void EndDialogue()
	{
		if (!ready)
		{
			return;
		}

		DialoguerDialogueManager.EndDialogue();
	}

	private static void Setup(DialogueEditorMasterObjectWrapper wrapper)
	{
		if (wrapper == null || wrapper.data == null)
		{
			throw new InvalidOperationException("Dialoguer: no dialogue data at Resources/" + DataPath + ".");
		}

		ready = false;
		DialoguerDialogueManager.Reset();
		DialoguerDataManager.Initialize(wrapper.data);
		events = new DialoguerEvents();
		ready = true;
	}
}
