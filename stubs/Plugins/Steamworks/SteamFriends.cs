// Stand-in for Steamworks.NET: the friends list of the signed-in user.
namespace Steamworks
{
	/// <summary>
	/// The signed-in user's friends. Steam is not here: the user has no friends.
	/// </summary>
	public static class SteamFriends
	{
		/// <summary>How many friends match <paramref name="iFriendFlags"/>: none.</summary>
		public static int GetFriendCount(EFriendFlags iFriendFlags)
		{
			return 0;
		}

		/// <summary>The friend at an index; an index with no friend answers the nil id.</summary>
		public static CSteamID GetFriendByIndex(int iFriend, EFriendFlags iFriendFlags)
		{
			return CSteamID.Nil;
		}

		/// <summary>A friend's display name; "[unknown]" for a user who is not known.</summary>
		public static string GetFriendPersonaName(CSteamID steamIDFriend)
		{
			return "[unknown]";
		}
	}
}
