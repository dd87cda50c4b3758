/*
 * Polls three pillar rotators each frame and reacts when all share the same index. Only a match at
 * index 2 activates the cinematic object; the other matches just log.
 */
using UnityEngine;

public class HangingPillarsPuzzleHandler : MonoBehaviour
{
	public GameObject hangingPillar01, hangingPillar02, hangingPillar03;
	TempNorthHangingPillarRotator tNHPR01, tNHPR02, tNHPR03;
	public GameObject cinematicActivator;

	// Use this for initialization
	void Start () 
	{
		// The rotators are fetched once, so each pillar must carry one before Start runs.
		tNHPR01 = hangingPillar01.GetComponent<TempNorthHangingPillarRotator>();
		tNHPR02 = hangingPillar02.GetComponent<TempNorthHangingPillarRotator>();
		tNHPR03 = hangingPillar03.GetComponent<TempNorthHangingPillarRotator>();
	}
	
	// Update is called once per frame
	void Update () 
	{	
		if (tNHPR01.index == 0 && tNHPR02.index == 0 && tNHPR03.index == 0)
		{
			Debug.Log ("Hurraaaa 0!!!");
		}

		if (tNHPR01.index == 1 && tNHPR02.index == 1 && tNHPR03.index == 1)
		{
			Debug.Log ("Hurraaaa 1!!!");
		}

		if (tNHPR01.index == 2 && tNHPR02.index == 2 && tNHPR03.index == 2)
		{
			// This runs on every frame that the match holds, not just once.
			cinematicActivator.SetActive (true);
		}

		if (tNHPR01.index == 3 && tNHPR02.index == 3 && tNHPR03.index == 3)
		{
			Debug.Log ("Hurraaaa 3!!!");
		}
	}
}
