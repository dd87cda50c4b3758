/*
 * Maps lowercased command names to callbacks that take the argument array and return the text to
 * log. Registering a name that already exists replaces its callback. HasCommand and Execute
 * lowercase their input, so "Help" and "help" match; Execute returns "Command not found" when the
 * name is absent. The indexer does not lowercase, and like a dictionary it throws for a missing
 * key.
 */
using System;
using System.Collections.Generic;

public class CLogRepository
{
	readonly Dictionary<string, Func<string[], string>> repo;

	public CLogRepository()
	{
		repo = new Dictionary<string, Func<string[], string>>();
	}

	public int Count { get { return repo.Count; } }

	public Func<string[], string> this[string id]
	{
		get { return repo[id]; }
	}

	public Dictionary<string, Func<string[], string>>.KeyCollection Keys
	{
		get { return repo.Keys; }
	}

	public Dictionary<string, Func<string[], string>>.ValueCollection Values
	{
		get { return repo.Values; }
	}

	public void RegisterCommand(string command, Func<string[], string> callback)
	{
		command = command.ToLower();
		repo[command] = callback;
	}

	public bool HasCommand(string command)
	{
		command = command.ToLower();
		return repo.ContainsKey(command);
	}

	public string Execute(string command, string[] args)
	{
		command = command.ToLower();
		return HasCommand(command) ? repo[command](args) : "Command not found";
	}
}
