using UnityEngine;

namespace Host
{
	/// <summary>
	/// The world's areas (Area assets the scenes refer to): each begins locked. Their names are
	/// language keys.
	/// </summary>
	public static class AreaContent
	{
		public static readonly string[] Names = { "AREA_CENTER", "AREA_NORTH", "AREA_EAST", "AREA_SOUTH", "AREA_WEST" };

		private static Area[] areas;

		/// <summary>The Area assets, made once a run of the host (after an engine reset, again).</summary>
		public static Area[] Areas
		{
			get
			{
				if (areas == null || areas[0] == null)
				{
					areas = new Area[Names.Length];
					for (int i = 0; i < Names.Length; i++)
					{
						areas[i] = Area.Create(Names[i], false);
					}
				}

				return areas;
			}
		}
	}
}
