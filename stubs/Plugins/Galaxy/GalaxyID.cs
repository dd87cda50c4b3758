// Stand-in for the Galaxy SDK: the ID of a Galaxy user.
using System;

namespace Galaxy.Api
{
	/// <summary>
	/// A Galaxy user's (or lobby's) 64-bit ID.
	/// </summary>
	public class GalaxyID : IEquatable<GalaxyID>
	{
		private readonly ulong value;

		public GalaxyID(ulong value)
		{
			this.value = value;
		}

		public bool Equals(GalaxyID other)
		{
			return !ReferenceEquals(other, null) && other.value == value;
		}

		public override bool Equals(object obj)
		{
			return Equals(obj as GalaxyID);
		}

		public override int GetHashCode()
		{
			return value.GetHashCode();
		}

		public override string ToString()
		{
			return value.ToString();
		}
	}
}
