/*
 * Pairs a pool prefab name with a selection weight. Spawner truncates the weight to int.
 */
using System;
using UnityEngine;

[Serializable]
public class WeightedPooledPrefab : IWeightedEntry
{
	[SerializeField]
	private float
		weight = 1f;

	[SerializeField] 
	private string
		pooledPrefabName = string.Empty;

	public float Weight { get { return weight; } set { weight = value; } }

	public string PooledPrefabName { get { return pooledPrefabName;} set {pooledPrefabName = value;}}
}
