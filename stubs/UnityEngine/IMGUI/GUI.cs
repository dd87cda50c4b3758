// Part of the engine stand-in (UnityEngine): the immediate-mode GUI. It keeps its colours and skin
// and draws nothing; buttons are never pressed and fields give back the text they were given.
namespace UnityEngine
{
	/// <summary>
	/// Immediate-mode GUI controls placed by hand.
	/// </summary>
	public class GUI
	{
		private static GUISkin s_Skin;

		static GUI()
		{
			ForgetAll();
		}

		public static Color color { get; set; }

		public static Color contentColor { get; set; }

		public static Color backgroundColor { get; set; }

		public static bool enabled { get; set; }

		public static bool changed { get; set; }

		public static int depth { get; set; }

		public static GUISkin skin
		{
			get
			{
				if (s_Skin == null)
				{
					s_Skin = new GUISkin();
				}

				return s_Skin;
			}
			set { s_Skin = value; }
		}

		/// <summary>The GUI's state as a new engine has it.</summary>
		internal static void ForgetAll()
		{
			color = Color.white;
			contentColor = Color.white;
			backgroundColor = Color.white;
			enabled = true;
			changed = false;
			depth = 0;
			s_Skin = null;
		}
	}
}
