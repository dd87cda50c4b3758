// Stand-in for Steamworks.NET: which kinds of friend to list.
using System;

namespace Steamworks
{
	/// <summary>
	/// Which kinds of friend a friends-list call counts.
	/// </summary>
	[Flags]
	public enum EFriendFlags
	{
		k_EFriendFlagNone = 0x00,
		k_EFriendFlagImmediate = 0x04,
	}
}
