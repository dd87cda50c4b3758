/*
 * Pairs a prefab with a float weight for weighted selection through IWeightedEntry.
 */
using System;
using UnityEngine;

[Serializable]
public class WeightedPrefab : IWeightedEntry
{
	[SerializeField]
	private GameObject
		prefab;

	[SerializeField]
	private float
		weight = 1f;

	public float Weight { get { return weight; } set { weight = value; } }

	public GameObject Prefab { get { return prefab; } set { prefab = value; } }
}
