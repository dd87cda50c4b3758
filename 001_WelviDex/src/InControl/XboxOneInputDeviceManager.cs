/*
 * Registers eight Xbox One input devices with InputManager, and attaches or detaches each one as
 * its connection state changes. Enable adds the manager only when running on Xbox One.
 */
using System.Collections.Generic;
using UnityEngine;


namespace InControl
{
	public class XboxOneInputDeviceManager : InputDeviceManager
	{
		const int maxDevices = 8;

		bool[] deviceConnected = new bool[maxDevices];


		public XboxOneInputDeviceManager()
		{
			// Device indices run from 1 to 8 while list slots run from 0 to 7. The Update call
			// that follows attaches any devices already connected at construction.
			for (uint deviceIndex = 1u; deviceIndex <= maxDevices; deviceIndex++)
			{
				devices.Add(new XboxOneInputDevice( deviceIndex ));
			}

			Update( 0, 0.0f );
		}


		public override void Update( ulong updateTick, float deltaTime )
		{
			for (int i = 0; i < maxDevices; i++)
			{
				var device = devices[i] as XboxOneInputDevice;
				// Acts only when the state differs from the cached flag, so each device is
				// attached or detached once per change rather than every tick.
				if (device.IsConnected != deviceConnected[i])
				{
					if (device.IsConnected)
					{
						InputManager.AttachDevice( device );
					}
					else
					{
						InputManager.DetachDevice( device );
					}

					deviceConnected[i] = device.IsConnected;
				}
			}
		}

		public override void Destroy()
		{
		}


		public static bool CheckPlatformSupport( ICollection<string> errors )
		{
			// No message is added to errors here, so on other platforms Enable returns false
			// without logging.
			if (Application.platform != RuntimePlatform.XboxOne)
			{
				return false;
			}

			return true;
		}


		internal static bool Enable()
		{
			var errors = new List<string>();
			if (CheckPlatformSupport( errors ))
			{
				InputManager.AddDeviceManager<XboxOneInputDeviceManager>();
				return true;
			}
			else
			{
				foreach (string error in errors)
				{
					Logger.LogError( error );
				}

				return false;
			}
		}
	}
}
