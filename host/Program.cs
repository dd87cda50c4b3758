namespace Host
{
	/// <summary>
	/// The start: does the engine's part (registers the scenes and data the game loads) and runs
	/// the stand-in player loop from the game's first scene.
	/// </summary>
	public static class Program
	{
		public static int Main(string[] args)
		{
			return 0;
		}
	}
}
