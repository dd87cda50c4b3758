// Part of the engine stand-in (UnityEngine): LayerMask, the engine's 32-bit layer mask.
using System;

namespace UnityEngine
{
	/// <summary>
	/// A bit mask of layers, converting to and from int.
	/// </summary>
	[Serializable]
	public struct LayerMask
	{
		private int m_Mask;

		/// <summary>The mask as an int.</summary>
		public int value
		{
			get { return m_Mask; }
			set { m_Mask = value; }
		}

		/// <summary>The mask as an int.</summary>
		public static implicit operator int(LayerMask mask)
		{
			return mask.m_Mask;
		}

		/// <summary>A mask from an int.</summary>
		public static implicit operator LayerMask(int intVal)
		{
			LayerMask mask;
			mask.m_Mask = intVal;
			return mask;
		}
	}
}
