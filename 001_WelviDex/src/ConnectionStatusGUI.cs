/*
 * MonoBehaviour whose Start and Update callbacks have empty bodies.
 */
using UnityEngine;

public class ConnectionStatusGUI : MonoBehaviour 
{
	private void Start () 
	{
		
	}
	
	private void Update () 
	{
		
	}
}
