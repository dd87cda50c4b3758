using UnityEngine;

namespace Host
{
	/// <summary>
	/// The object pool's data ObjectPool loads at start (Resources "ObjectPool/ObjectPool"): the
	/// effects the code asks for by name, <see cref="EffectCount"/> of each, as blank placeholders
	/// with the components the code reads from them, and the throwable rock.
	/// </summary>
	public static class PoolContent
	{
		public const string Path = "ObjectPool/ObjectPool";

		/// <summary>
		/// How many of each effect the pool holds, for a level's repeated use: the trails come back
		/// after their life, the particles and the dust only when the next level loads.
		/// </summary>
		public const int EffectCount = 20;

		/// <summary>
		/// The player's step and landing dust, by the names of the FootSteps fields that hold them
		/// (the pool hands them out by the prefab's name).
		/// </summary>
		public static readonly string[] StepEffects =
		{
			"stepStone", "stepDirt", "stepGrass", "stepSand", "stepWater", "impactStone", "impactDirt", "impactGrass",
		};

		public static void Register()
		{
			ObjectPoolData data = ScriptableObject.CreateInstance<ObjectPoolData>();
			data.name = "ObjectPool";
			foreach (string effect in StepEffects)
			{
				data.Add(EngineHost.CreatePrefab(effect));
			}

			data.Add(Trails(Player.EFFECT_TRANSFORM_TRAILS));
			data.Add(Trails(Player.EFFECT_LANDING_TRAILS));
			// The player's state makes these follow it.
			foreach (string effect in new[] { Player.EFFECT_TRANSFORM_PARTICLE, Player.EFFECT_LANDING_PARTICLE })
			{
				GameObject particles = EngineHost.CreatePrefab(effect);
				particles.AddComponent<FollowObject>();
				data.Add(particles);
			}

			foreach (ObjectPoolEntry entry in data.Entries)
			{
				entry.Count = EffectCount;
			}

			// The throwing state launches it by its rigidbody.
			GameObject rock = EngineHost.CreatePrefab("throwableRock");
			rock.AddComponent<Rigidbody>();
			data.Add(rock);
			EngineHost.RegisterResource(Path, data);
		}

		/// <summary>
		/// Trails: the game's PlayerTrails with its two trails, which follows the player, stops the
		/// trails after its life and gives itself back to the pool.
		/// </summary>
		private static GameObject Trails(string name)
		{
			GameObject trails = EngineHost.CreatePrefab(name);
			PlayerTrails playerTrails = trails.AddComponent<PlayerTrails>();
			foreach (string trail in new[] { "trail1", "trail2" })
			{
				GameObject trailObject = EngineHost.CreatePrefab(trail);
				trailObject.transform.SetParent(trails.transform, false);
				Fields.Set(playerTrails, trail, trailObject.AddComponent<CTrailRenderer>());
			}

			return trails;
		}
	}
}
