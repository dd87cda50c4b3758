using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests.Effects
{
	public class WindTrailTests
	{
		[Fact]
		public void WindTrailsSpawnAtTheirRateDriftWithTheWindAndGoBackToThePoolAfterTheirTrail()
		{
			Engine.Fresh();
			Random.InitState(2);
			GameObject prefab = EngineHost.CreatePrefab("WindTrail");
			// The trail's 0.5 s fade adds to each trail's lifetime before it is pooled.
			prefab.AddComponent<TrailRenderer>().time = 0.5f;
			ObjectPoolData data = ScriptableObject.CreateInstance<ObjectPoolData>();
			data.Add(prefab);
			data.Entries[0].Count = 5;
			EngineHost.RegisterResource("ObjectPool/ObjectPool", data);
			ObjectPool pool = ObjectPool.Instance;
			Engine.RunUntil(() => pool.Populated, 1f, "the pool populated");
			ObjectPoolRuntimeEntry trails = pool.Entries["WindTrail"];

			Engine.Build(() =>
			{
				WindTrailHandler wind = new GameObject("Wind").AddComponent<WindTrailHandler>();
				wind.maxTrails = 3;
				wind.horizontalRadius = 10f;
				wind.verticalRadius = 2f;
				wind.spawnInCapsule = false;
				wind.speed = 2f;
				wind.lifeTime = 1f;
				wind.lifeTimeRandom = 0f;
				// A fixed interval of 0.2 s gives one trail at once and three by 0.5 s, then
				// maxTrails 3 caps them.
				wind.spawnRateMin = 0.2f;
				wind.spawnRateMax = 0.2f;
				wind.direction = Vector3.forward;
				wind.trailPrefab = prefab;
			});
			EngineHost.Step();
			Assert.Equal(1, trails.UnpooledCount);
			GameObject first = trails.UnpooledObjects[0];
			Assert.Equal("WindTrails", first.transform.parent.name);
			Assert.True(Vector3.Angle(Vector3.forward, first.transform.forward) < 0.1f);
			Vector3 start = first.transform.position;

			// At speed 2 for 0.5 s, the first trail moves about 1 along z.
			Engine.Run(0.5f);
			Assert.Equal(3, trails.UnpooledCount);
			Assert.InRange(first.transform.position.z - start.z, 0.8f, 1.2f);
			// At 0.8 s there are still three, because the cap holds.
			Engine.Run(0.3f);
			Assert.Equal(3, trails.UnpooledCount);

			// Its life over, it waits for its trail to fade, then goes back to the pool.
			Engine.RunUntil(() => !first.activeSelf, 1f, "the first trail pooled");
			// A lifetime of 1 s plus the 0.5 s trail fade means the trail goes back after about
			// 1.5 s.
			Assert.True(Time.time > 1.4f);
			// Three of the five are pooled: the first trail and the two never handed out.
			Assert.Equal(3, trails.PooledCount);
		}

		[Fact]
		public void WindTrailsThatTakeTheHandlersRotationHeadTheWayItFaces()
		{
			Engine.Fresh();
			GameObject prefab = EngineHost.CreatePrefab("WindTrail");
			ObjectPoolData data = ScriptableObject.CreateInstance<ObjectPoolData>();
			data.Add(prefab);
			EngineHost.RegisterResource("ObjectPool/ObjectPool", data);
			ObjectPool pool = ObjectPool.Instance;
			Engine.RunUntil(() => pool.Populated, 1f, "the pool populated");

			Engine.Build(() =>
			{
				GameObject go = new GameObject("Wind");
				// A 90° turn about y points forward along +x.
				go.transform.rotation = Quaternion.Euler(0f, 90f, 0f);
				WindTrailHandler wind = go.AddComponent<WindTrailHandler>();
				wind.maxTrails = 1;
				wind.spawnInCapsule = false;
				wind.useObjectsRotation = true;
				wind.trailPrefab = prefab;
			});
			EngineHost.Step();

			GameObject trail = pool.Entries["WindTrail"].UnpooledObjects[0];
			Assert.True(Vector3.Angle(Vector3.right, trail.transform.forward) < 0.1f);
		}
	}
}
