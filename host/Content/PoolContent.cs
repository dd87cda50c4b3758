using UnityEngine;

namespace Host
{
	/// <summary>
	/// The object pool's data ObjectPool loads at start (Resources "ObjectPool/ObjectPool"): no
	/// pooled prefabs, so the pool is complete at once.
	/// </summary>
	public static class PoolContent
	{
		public const string Path = "ObjectPool/ObjectPool";

		public static void Register()
		{
			ObjectPoolData data = ScriptableObject.CreateInstance<ObjectPoolData>();
			data.name = "ObjectPool";
			EngineHost.RegisterResource(Path, data);
		}
	}
}
