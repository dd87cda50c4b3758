// Stand-in for InControl: the input manager: devices, device managers, the active device, and the once-a-frame update of devices and action sets.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace InControl
{
	/// <summary>
	/// Updates, once per frame (on first use in the frame, and by a hidden component each frame),
	/// the device managers, the attached devices, the active device (the one with the latest
	/// change; <see cref="InputDevice.Null"/> while none has one) and the attached action sets.
	/// At first use it attaches a device for each keyboard-and-mouse profile marked
	/// <see cref="AutoDiscoverAttribute"/>.
	/// </summary>
	public static class InputManager
	{
		private static readonly List<InputDevice> devices = new List<InputDevice>();
		private static readonly List<InputDeviceManager> deviceManagers = new List<InputDeviceManager>();
		private static readonly List<PlayerActionSet> playerActionSets = new List<PlayerActionSet>();
		private static InputDevice activeDevice;
		private static bool isSetUp;
		private static bool updating;
		private static ulong currentTick;
		private static int lastUpdateFrame = -1;
		private static InputManagerUpdater updater;

		/// <summary>Raised when another device becomes the active device.</summary>
		public static event Action<InputDevice> OnActiveDeviceChanged;

		/// <summary>The device with the latest input, or <see cref="InputDevice.Null"/>.</summary>
		public static InputDevice ActiveDevice
		{
			get
			{
				UpdateIfNeeded();
				return activeDevice ?? InputDevice.Null;
			}
		}

		/// <summary>Whether any key of the keyboard is held.</summary>
		public static bool AnyKeyIsPressed
		{
			get
			{
				foreach (Key key in KeyInfo.AllKeys)
				{
					if (KeyInfo.IsPressed(key))
					{
						return true;
					}
				}

				return false;
			}
		}

		public static void AttachDevice(InputDevice inputDevice)
		{
			SetUpIfNeeded();
			if (inputDevice == null || inputDevice == InputDevice.Null || devices.Contains(inputDevice))
			{
				return;
			}

			devices.Add(inputDevice);
			inputDevice.IsAttached = true;
		}

		public static void DetachDevice(InputDevice inputDevice)
		{
			if (inputDevice == null || !devices.Remove(inputDevice))
			{
				return;
			}

			inputDevice.IsAttached = false;
			if (activeDevice == inputDevice)
			{
				activeDevice = null;
				RaiseActiveDeviceChanged();
			}
		}

		/// <summary>Adds a device manager of that kind (once); it is updated with the devices.</summary>
		public static void AddDeviceManager<T>() where T : InputDeviceManager, new()
		{
			SetUpIfNeeded();
			foreach (InputDeviceManager manager in deviceManagers)
			{
				if (manager.GetType() == typeof(T))
				{
					return;
				}
			}

			deviceManagers.Add(new T());
		}

		/// <summary>The set is updated each frame (sets attach themselves when made).</summary>
		public static void AttachPlayerActionSet(PlayerActionSet playerActionSet)
		{
			if (playerActionSet != null && !playerActionSets.Contains(playerActionSet))
			{
				playerActionSets.Add(playerActionSet);
			}
		}

		/// <summary>The set is no longer updated: its actions keep their last state.</summary>
		public static void DetachPlayerActionSet(PlayerActionSet playerActionSet)
		{
			playerActionSets.Remove(playerActionSet);
		}

		// ----- The update -----

		/// <summary>Runs this frame's update, unless it ran already.</summary>
		internal static void UpdateIfNeeded()
		{
			if (updating)
			{
				return;
			}

			if (updater == null)
			{
				// A fresh engine (or the first use): the hidden component that updates each frame.
				lastUpdateFrame = -1;
				GameObject home = new GameObject("InControl");
				home.hideFlags = HideFlags.HideAndDontSave;
				UnityEngine.Object.DontDestroyOnLoad(home);
				updater = home.AddComponent<InputManagerUpdater>();
			}

			int frame = Time.frameCount;
			if (frame == lastUpdateFrame)
			{
				return;
			}

			lastUpdateFrame = frame;
			Update();
		}

		private static void Update()
		{
			SetUpIfNeeded();
			updating = true;
			try
			{
				currentTick++;
				float deltaTime = Time.unscaledDeltaTime;
				foreach (InputDeviceManager manager in deviceManagers.ToArray())
				{
					manager.Update(currentTick, deltaTime);
				}

				foreach (InputDevice device in devices.ToArray())
				{
					device.RunUpdate(currentTick, deltaTime);
				}

				UpdateActiveDevice();

				foreach (PlayerActionSet set in playerActionSets.ToArray())
				{
					set.Update(currentTick);
				}
			}
			finally
			{
				updating = false;
			}
		}

		private static void UpdateActiveDevice()
		{
			InputDevice latest = activeDevice;
			foreach (InputDevice device in devices)
			{
				if (device.LastChangeTick > 0 && (latest == null || device.LastChangeTick > latest.LastChangeTick))
				{
					latest = device;
				}
			}

			if (latest != activeDevice)
			{
				activeDevice = latest;
				RaiseActiveDeviceChanged();
			}
		}

		private static void RaiseActiveDeviceChanged()
		{
			Action<InputDevice> handler = OnActiveDeviceChanged;
			if (handler == null)
			{
				return;
			}

			InputDevice device = activeDevice ?? InputDevice.Null;
			foreach (Action<InputDevice> one in handler.GetInvocationList())
			{
				try
				{
					one(device);
				}
				catch (Exception e)
				{
					Debug.LogException(e);
				}
			}
		}

		// ----- Start -----

		private static void SetUpIfNeeded()
		{
			if (isSetUp)
			{
				return;
			}

			isSetUp = true;
			foreach (Type type in LoadedTypes())
			{
				if (!typeof(UnityInputDeviceProfile).IsAssignableFrom(type) || type.IsAbstract
					|| type.GetCustomAttributes(typeof(AutoDiscoverAttribute), false).Length == 0
					|| type.GetConstructor(Type.EmptyTypes) == null)
				{
					continue;
				}

				UnityInputDeviceProfile profile = (UnityInputDeviceProfile)Activator.CreateInstance(type);
				if (!profile.IsJoystick && profile.IsSupportedOnThisPlatform)
				{
					AttachDevice(new ProfileInputDevice(profile));
				}
			}
		}

		/// <summary>The types of the loaded assemblies that are not the runtime's own.</summary>
		internal static IEnumerable<Type> LoadedTypes()
		{
			foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
			{
				string name = assembly.GetName().Name;
				if (assembly.IsDynamic || name.StartsWith("System") || name.StartsWith("Microsoft") || name == "mscorlib" || name == "netstandard")
				{
					continue;
				}

				Type[] types;
				try
				{
					types = assembly.GetTypes();
				}
				catch (ReflectionTypeLoadException e)
				{
					types = e.Types;
				}

				foreach (Type type in types)
				{
					if (type != null)
					{
						yield return type;
					}
				}
			}
		}

		/// <summary>Forgets devices, managers, action sets, handlers and the active device (for the host).</summary>
		internal static void Reset()
		{
			foreach (InputDeviceManager manager in deviceManagers)
			{
				manager.Destroy();
			}

			foreach (InputDevice device in devices)
			{
				device.IsAttached = false;
			}

			devices.Clear();
			deviceManagers.Clear();
			playerActionSets.Clear();
			activeDevice = null;
			OnActiveDeviceChanged = null;
			isSetUp = false;
			lastUpdateFrame = -1;
			currentTick = 0;
			updater = null;
		}

		internal static void FrameUpdate()
		{
			UpdateIfNeeded();
		}
	}
}
