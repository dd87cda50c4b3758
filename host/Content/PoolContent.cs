using UnityEngine;

namespace Host
{
	/// <summary>
	/// The object pool's data ObjectPool loads at start (Resources "ObjectPool/ObjectPool"): the
	/// effects the code asks for by name, one of each, as blank placeholders with the components the
	/// code reads from them.
	/// </summary>
	public static class PoolContent
	{
		public const string Path = "ObjectPool/ObjectPool";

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

			data.Add(EngineHost.CreatePrefab(Player.EFFECT_TRANSFORM_TRAILS));
			data.Add(EngineHost.CreatePrefab(Player.EFFECT_LANDING_TRAILS));
			// The player's state makes these follow it.
			foreach (string effect in new[] { Player.EFFECT_TRANSFORM_PARTICLE, Player.EFFECT_LANDING_PARTICLE })
			{
				GameObject particles = EngineHost.CreatePrefab(effect);
				particles.AddComponent<FollowObject>();
				data.Add(particles);
			}

			// The throwing state launches it by its rigidbody.
			GameObject rock = EngineHost.CreatePrefab("throwableRock");
			rock.AddComponent<Rigidbody>();
			data.Add(rock);
			EngineHost.RegisterResource(Path, data);
		}
	}
}
