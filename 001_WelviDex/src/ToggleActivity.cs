/*
 * Flips the active state of every object in objectList each time Toggle is called.
 */
using UnityEngine;

public class ToggleActivity : MonoBehaviour
{
	public GameObject[] objectList;

	public void Toggle ()
	{
		foreach (GameObject g in objectList)
		{
			if (g.activeSelf)
			{
				g.SetActive (false);
			}
			else
			{
				g.SetActive (true);
			}
		}
	}
}
