/*
 * Asset holding the start and respawn spawn point lists, both created empty in the constructor so
 * neither starts null.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class TeleporterData : ScriptableObject
{
	[SerializeField]
	public List<SpawnPoint> startPoints;

	[SerializeField]
	public List<SpawnPoint> respawnPoints;

	public TeleporterData()
	{
		startPoints = new List<SpawnPoint>();
		respawnPoints = new List<SpawnPoint>();
	}
}
