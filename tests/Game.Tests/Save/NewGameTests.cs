using Host;
using UnityEngine;
using Xunit;

namespace Game.Tests.Save
{
	public class NewGameTests
	{
		[Fact]
		public void NewGameStartsTheFirstLevelThroughTheLoadingScreenAtItsSpawnPoint()
		{
			using (SaveRun.Start())
			{
				SaveRun.ToMainMenu();
				bool sawLoadingScreen = false;
				EngineHost.PressKey(KeyCode.Return);
				Engine.RunUntil(() =>
				{
					sawLoadingScreen |= LoadingScreen.IsOnLoadingScreen;
					return SaveRun.Playing;
				}, 30, "the first level");

				Assert.True(sawLoadingScreen);
				Assert.Equal(IntroCaveScene.Name, StartRun.ActiveScene);
				global::Player player = global::Player.Instance;
				Assert.True(Vector3.Distance(IntroCaveScene.SpawnPosition, player.transform.position) < 0.1f, "at " + player.transform.position);
				Assert.True(player.AllowInput);
				Assert.Empty(EngineHost.Exceptions);
			}
		}
	}
}
