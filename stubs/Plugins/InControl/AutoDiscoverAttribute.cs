// Stand-in for InControl: marks a device profile that InControl finds and uses by itself.
using System;

namespace InControl
{
	/// <summary>
	/// Marks a <see cref="UnityInputDeviceProfile"/> that InControl finds (by reflection) and uses.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
	public class AutoDiscoverAttribute : Attribute
	{
	}
}
