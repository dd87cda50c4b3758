using UnityEngine;
using UnityEngine.SceneManagement;

namespace Host
{
	/// <summary>
	/// "overworld": the open world the intro cave leads out to, where the game may be saved: its
	/// ground, the volumes of its areas, which a player entering unlocks, and the respawn height
	/// (the world's pieces are level content).
	/// </summary>
	public static class OverworldScene
	{
		public const string Name = "overworld";

		public static void Build(Scene scene)
		{
			GameObject root = new GameObject("overworld");
			IntroCaveScene.Floor(root.transform, 0f, 600f);
			AreaVolume(root.transform, AreaContent.Areas[0], new Vector3(0f, 5f, 0f));
			AreaVolume(root.transform, AreaContent.Areas[2], new Vector3(120f, 5f, 0f));
			IntroCaveScene.Respawn(root.transform);
		}

		/// <summary>The volume of <paramref name="area"/>, 80 units wide around <paramref name="center"/>.</summary>
		private static void AreaVolume(Transform parent, Area area, Vector3 center)
		{
			Fields.Set(IntroCaveScene.TriggerVolume(parent, area.Name, center, new Vector3(80f, 10f, 80f)).AddComponent<AreaRepresentation>(), "area", area);
		}
	}
}
