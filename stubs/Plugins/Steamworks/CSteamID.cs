// Stand-in for Steamworks.NET: a Steam user id.
using System;

namespace Steamworks
{
	/// <summary>
	/// A Steam id (a 64-bit number); 0 is the nil id.
	/// </summary>
	[Serializable]
	public struct CSteamID
	{
		public static readonly CSteamID Nil = new CSteamID(0UL);

		public ulong m_SteamID;

		public CSteamID(ulong id)
		{
			m_SteamID = id;
		}
	}
}
