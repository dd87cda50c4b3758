using UnityEngine;
using UnityEngine.SceneManagement;

namespace Host
{
	/// <summary>
	/// "IntroCave": the first level, where a new game starts. Plainest form: one empty root (level
	/// content is not written).
	/// </summary>
	public static class IntroCaveScene
	{
		public const string Name = "IntroCave";

		public static void Build(Scene scene)
		{
			new GameObject("IntroCave");
		}
	}
}
