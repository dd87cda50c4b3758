using UnityEngine;
using Xunit;

namespace Game.Tests.Effects
{
	public class ObjectPoolTests
	{
		/// <summary>Pool data as the asset at Resources/ObjectPool/ObjectPool holds it.</summary>
		private static void RegisterPoolData(int count)
		{
			GameObject prefab = EngineHost.CreatePrefab("Splash");
			ObjectPoolData data = ScriptableObject.CreateInstance<ObjectPoolData>();
			data.Add(prefab);
			data.Entries[0].Count = count;
			EngineHost.RegisterResource("ObjectPool/ObjectPool", data);
		}

		[Fact]
		public void LoadsItsDataHandsOutAndTakesBackObjects()
		{
			Engine.Fresh();
			RegisterPoolData(2);
			ObjectPool pool = ObjectPool.Instance;
			// Asking for the instance creates the pool under this name when none exists.
			Assert.Equal("__ObjectPool", pool.name);

			// Population takes frames, so the pool is not filled by the time Instance returns.
			Engine.RunUntil(() => pool.Populated, 1, "the pool populated from its data");
			Assert.Equal(1f, pool.Progress);
			Assert.Equal(2, pool.Entries["Splash"].PooledCount);

			GameObject first = pool.GetObjectForType("Splash", true, new Vector3(1, 2, 3));
			GameObject second = pool.GetObjectForType("Splash", true);
			Assert.True(first.activeSelf);
			Assert.Equal(new Vector3(1, 2, 3), first.transform.position);
			// Both pooled objects are out. Asking with true gives null rather than a new object.
			Assert.Null(pool.GetObjectForType("Splash", true));
			Assert.Null(pool.GetObjectForType("Unknown", false));

			// Asking with false makes an object beyond the count, marked by its name as not
			// pooled.
			GameObject extra = pool.GetObjectForType("Splash", false);
			Assert.Equal("Splash(Clone)_not_pooled", extra.name);

			pool.PoolObject(first);
			Assert.False(first.activeSelf);
			Assert.Equal(1, pool.Entries["Splash"].PooledCount);

			// ReclaimAll takes back every handed-out object, so the count returns to 2.
			pool.ReclaimAll();
			Assert.False(second.activeSelf);
			Assert.Equal(2, pool.Entries["Splash"].PooledCount);

			// An object that is not the pool's own is destroyed instead of pooled.
			pool.PoolObject(extra);
			// Unity destroys objects at the end of the frame, hence the step before the null
			// check.
			EngineHost.Step();
			Assert.True(extra == null);
		}

		[Fact]
		public void DeferredPopulationReportsProgressUntilAllAreMade()
		{
			Engine.Fresh();
			RegisterPoolData(250);
			ObjectPool pool = null;
			Engine.Build(() =>
			{
				pool = new GameObject("__ObjectPool").AddComponent<ObjectPool>();
				Engine.Set(pool, "instantiationTechnique", ObjectPool.InstantiationTechnique.Deferred);
			});

			// Before its data loads the pool counts as full; then it fills a batch a frame.
			Assert.Equal(1f, pool.Progress);
			// 250 objects are not made in one frame, so progress drops below 1 before it reaches 1
			// again.
			Engine.RunUntil(() => pool.Progress < 1, 1, "population under way");
			Assert.False(pool.Populated);
			Assert.True(pool.Progress > 0);

			Engine.RunUntil(() => pool.Populated, 2, "population done");
			Assert.Equal(1f, pool.Progress);
			Assert.Equal(250, pool.Entries["Splash"].PooledCount);
		}
	}
}
