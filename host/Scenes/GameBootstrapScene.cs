using UnityEngine;
using UnityEngine.SceneManagement;

namespace Host
{
	/// <summary>
	/// "gameBootstrap": loaded once before the first level of a session; it holds what the whole
	/// session keeps (added by the new-game part of the host). Plainest form: one empty root.
	/// </summary>
	public static class GameBootstrapScene
	{
		public const string Name = "gameBootstrap";

		public static void Build(Scene scene)
		{
			new GameObject("GameBootstrap");
		}
	}
}
