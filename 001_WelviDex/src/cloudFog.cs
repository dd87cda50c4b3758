/*
 * While an object tagged Player is inside this trigger, the fog on the object named _Main Camera
 * starts at fogDistance and turns white. When the player leaves, the start distance and colour
 * saved at Start are restored. The saved start distance is logged every frame.
 */
using UnityEngine;

public class cloudFog : MonoBehaviour
{
	public float fogDistance = 5;

	private GameObject mainCamera;
	private AlphaSortedGlobalFog AlphaSortedGlobalFog;
	private float origStartDist;
	private Color origFogColor;

	void Start()
	{
		mainCamera = GameObject.Find("_Main Camera");
		AlphaSortedGlobalFog = mainCamera.GetComponent<AlphaSortedGlobalFog>();
		origStartDist = AlphaSortedGlobalFog.startDistance;
		origFogColor = AlphaSortedGlobalFog.globalFogColor;
	}

	void Update()
	{
		Debug.Log(origStartDist);
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.tag == "Player")
		{
			AlphaSortedGlobalFog.startDistance = fogDistance;
			AlphaSortedGlobalFog.globalFogColor = Color.white;
		}
	}

	void OnTriggerExit(Collider other)
	{
		if (other.tag == "Player")
		{
			AlphaSortedGlobalFog.startDistance = origStartDist;
			AlphaSortedGlobalFog.globalFogColor = origFogColor;
		}
	}
}
