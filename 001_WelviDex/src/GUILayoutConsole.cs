/*
 * Singleton on-screen log that keeps the most recent 80 lines and draws them as one small-font
 * text area on each GUI pass.
 */
using System.Collections.Generic;
using UnityEngine;

public class GUILayoutConsole : Singleton<GUILayoutConsole>
{
	private void Awake()
	{
		base.Awake();
		log = new List<string>();
	}

	public void Log(string text)
	{
		log.Add(text);
		// Capped at 80 entries: adding the 81st drops the oldest one, at index 0.
		if (log.Count > 80)
		{
			log.RemoveAt(0);
		}
	}

	private void OnGUI()
	{
		string text = string.Empty;
		for (int i = 0; i < log.Count; i++)
		{
			text = text + log[i] + "\n";
		}
		GUIStyle guistyle = new GUIStyle();
		guistyle.fontSize = 9;
		GUILayout.TextArea(text, guistyle, new GUILayoutOption[0]);
	}

	private List<string> log;
}
