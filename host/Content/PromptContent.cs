using System;
using System.Collections.Generic;
using InControl;
using UnityEngine;

namespace Host
{
	/// <summary>
	/// The button prompt sprites the game loads from Resources (blank placeholders named for their
	/// key or button): one for each path the keyboard and mouse, Xbox One and PlayStation 4 sprite
	/// sets name, and the question-mark fallbacks.
	/// </summary>
	public static class PromptContent
	{
		public static void Register()
		{
			HashSet<string> paths = new HashSet<string>
			{
				"Keyboard_White_Question",
				"Keyboard & Mouse/Keyboard_White_Question",
			};

			KeyResourceSet keys = new KeyboardMouseResourceSet();
			foreach (Key key in Enum.GetValues(typeof(Key)))
			{
				paths.Add(keys.Get(key).Path);
			}

			foreach (DeviceResourceSet pads in new DeviceResourceSet[] { new XboxOneSpriteSet(), new Playstation4SpriteSet() })
			{
				foreach (InputControlType control in Enum.GetValues(typeof(InputControlType)))
				{
					paths.Add(pads.Get(control).Path);
				}
			}

			foreach (string path in paths)
			{
				EngineHost.RegisterResource(path, UiContent.BlankSprite(path.Substring(path.LastIndexOf('/') + 1)));
			}
		}
	}
}
