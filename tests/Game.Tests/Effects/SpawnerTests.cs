using System.Collections.Generic;
using System.Linq;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks.Spawns;
using UnityEngine;
using Xunit;

namespace Game.Tests.Effects
{
	public class SpawnerTests
	{
		private static List<GameObject> Spawned(ObjectPool pool, params string[] names)
		{
			return names.SelectMany(n => pool.Entries[n].UnpooledObjects).ToList();
		}

		[Fact]
		public void TheSpawnerFillsItsAreaAndRespawnsRecycledObjectsOnlyOutOfThePlayersRange()
		{
			Engine.Fresh();
			// A fixed seed keeps the placement and prefab picks the same on every run.
			Random.InitState(5);
			ObjectPoolData data = ScriptableObject.CreateInstance<ObjectPoolData>();
			foreach (string name in new[] { "Mushroom", "Rock" })
			{
				GameObject prefab = EngineHost.CreatePrefab(name);
				prefab.AddComponent<PooledSpawnedObject>();
				data.Add(prefab);
				// 40 of each covers the most the 10-unit area can hold at 2-unit spacing.
				data.Entries[data.Entries.Count - 1].Count = 40;
			}

			EngineHost.RegisterResource("ObjectPool/ObjectPool", data);
			ObjectPool pool = ObjectPool.Instance;
			Engine.RunUntil(() => pool.Populated, 1f, "the pool populated");

			Spawner spawner = null;
			Player player = null;
			Engine.Build(() =>
			{
				GameObject ground = new GameObject("Ground");
				// The ground's top face is at y -1: its centre at -1.5 plus half its 1-unit
				// height. Spawned objects land there.
				ground.transform.position = new Vector3(0, -1.5f, 0);
				ground.AddComponent<BoxCollider>().size = new Vector3(100, 1, 100);
				spawner = new GameObject("Spawner").AddComponent<Spawner>();
				Engine.Set(spawner, "size", 10f);
				Engine.Set(spawner, "spacing", 2f);
				Engine.Set(spawner, "respawnRange", 8f);
				Engine.Set(spawner, "prefabs", new[]
				{
					new WeightedPooledPrefab { PooledPrefabName = "Mushroom", Weight = 3 },
					new WeightedPooledPrefab { PooledPrefabName = "Rock", Weight = 1 },
				});
				// At x 30 the player starts beyond the 8-unit respawn range.
				player = NpcRig.Player(new Vector3(30, 0, 0));
			});
			EngineHost.Step();

			List<GameObject> spawned = Spawned(pool, "Mushroom", "Rock");
			Assert.InRange(spawned.Count, 10, 40);
			Assert.NotEmpty(pool.Entries["Mushroom"].UnpooledObjects);
			Assert.NotEmpty(pool.Entries["Rock"].UnpooledObjects);
			// Weights of 3 to 1 favour mushrooms with this seed.
			Assert.True(pool.Entries["Mushroom"].UnpooledCount > pool.Entries["Rock"].UnpooledCount);
			foreach (GameObject obj in spawned)
			{
				Vector3 p = obj.transform.position;
				// A size of 10 gives a half-extent of 5 on x and z.
				Assert.True(Mathf.Abs(p.x) <= 5 && Mathf.Abs(p.z) <= 5, "inside the area: " + p);
				Assert.Equal(-1f, p.y, 3);
				Assert.All(spawned.Where(o => o != obj), o => Assert.True(Vector3.Distance(o.transform.position, p) >= 2f - 1e-4f));
			}

			// The player comes close; a spawned object shrinks away and is recycled.
			NpcRig.Walk(player, new Vector3(-25, 0, 0));
			GameObject gone = spawned[0];
			Vector3 origin = gone.transform.position;
			Recycle recycle = new Recycle { spawnedObject = gone.GetComponent<SpawnedObject>(), scaleDownBeforeRecycle = true, scaleDownTime = 0.5f };
			new GameObject("Shrinker").AddComponent<BehaviorTree>().SetTasks(recycle);
			Engine.RunUntil(() => !gone.activeSelf, 1f, "the object recycled");
			int count = Spawned(pool, "Mushroom", "Rock").Count;
			Assert.Equal(spawned.Count - 1, count);
			// While the player stays in range, the gap is not refilled.
			Engine.Run(1f);
			Assert.Equal(count, Spawned(pool, "Mushroom", "Rock").Count);

			// Out of range again, it respawns where the recycled one stood.
			NpcRig.Walk(player, new Vector3(25, 0, 0));
			Engine.RunUntil(() => Spawned(pool, "Mushroom", "Rock").Count == spawned.Count, 1f, "the respawn");
			Assert.Contains(Spawned(pool, "Mushroom", "Rock"), o => o.transform.position == origin && o.activeSelf);
		}
	}
}
