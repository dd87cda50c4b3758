using UnityEngine;
using UnityEngine.SceneManagement;

namespace Host
{
	/// <summary>
	/// "gameBootstrap": loaded once before the first level of a session; it holds what the whole
	/// session keeps: the player, the camera following it, the in-game interface (pause menu, map
	/// of the world's areas, HUD and the saving pop-up, see <see cref="InGameUi"/>).
	/// </summary>
	public static class GameBootstrapScene
	{
		public const string Name = "gameBootstrap";

		public static void Build(Scene scene)
		{
			Player player = PlayerPrefab.BuildPlayer(new Vector3(0f, PlayerPrefab.StandingHeight, 0f));
			CameraController camera = PlayerPrefab.BuildCamera(player.transform);
			InGameUi.Build(camera.transform, AreaContent.Areas);
		}
	}
}
