// Stand-in for InControl: a device profile: which devices it describes and how their controls read.
using System;
using UnityEngine;

namespace InControl
{
	/// <summary>
	/// Describes a kind of device: its name, kind and make, the platforms and joystick names it
	/// applies to, and its button and analog controls. A profile that names no joystick is a
	/// keyboard-and-mouse profile: InControl attaches one device for it at start.
	/// </summary>
	public class UnityInputDeviceProfile
	{
		public UnityInputDeviceProfile()
		{
			Name = string.Empty;
			Meta = string.Empty;
			IncludePlatforms = new string[0];
			JoystickNames = new string[0];
			JoystickRegex = new string[0];
			ButtonMappings = new InputControlMapping[0];
			AnalogMappings = new InputControlMapping[0];
		}

		public string Name { get; protected set; }

		public string Meta { get; protected set; }

		public string[] IncludePlatforms { get; protected set; }

		public string[] JoystickNames { get; protected set; }

		public string[] JoystickRegex { get; protected set; }

		public string LastResortRegex { get; protected set; }

		public InputDeviceClass DeviceClass { get; protected set; }

		public InputDeviceStyle DeviceStyle { get; protected set; }

		public InputControlMapping[] ButtonMappings { get; protected set; }

		public InputControlMapping[] AnalogMappings { get; protected set; }

		/// <summary>Whether the profile describes joysticks (it names some), not the keyboard and mouse.</summary>
		internal bool IsJoystick
		{
			get
			{
				return LastResortRegex != null
					|| (JoystickNames != null && JoystickNames.Length > 0)
					|| (JoystickRegex != null && JoystickRegex.Length > 0);
			}
		}

		/// <summary>Whether the profile applies on the platform the game runs on.</summary>
		internal bool IsSupportedOnThisPlatform
		{
			get
			{
				if (IncludePlatforms == null || IncludePlatforms.Length == 0)
				{
					return true;
				}

				string platform = PlatformName(Application.platform);
				foreach (string name in IncludePlatforms)
				{
					if (string.Equals(name, platform, StringComparison.OrdinalIgnoreCase))
					{
						return true;
					}
				}

				return false;
			}
		}

		private static string PlatformName(RuntimePlatform platform)
		{
			switch (platform)
			{
				case RuntimePlatform.WindowsPlayer:
				case RuntimePlatform.WindowsEditor:
					return "Windows";
				case RuntimePlatform.OSXPlayer:
				case RuntimePlatform.OSXEditor:
					return "OS X";
				case RuntimePlatform.LinuxPlayer:
				case RuntimePlatform.LinuxEditor:
					return "Linux";
				default:
					return platform.ToString();
			}
		}
	}
}
