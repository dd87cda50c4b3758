/*
 * Rotates by rotationAngle on each slider step and tracks a wrapping index from 0 to 3: input 1 at
 * index 3 goes to 0, and input -1 at index 0 goes to 3.
 */
using UnityEngine;

public class TempNorthHangingPillarRotator : MonoBehaviour 
{
	public Vector3 rotationAngle;
	public int index;	

	// Use this for initialization
	void Start () 
	{
	}
	
	public void Input (IndexSliderEventArgs args)
	{
		if (args.Value == -1)
		{
			transform.Rotate(-rotationAngle);

			if (index > 0)
			{
				index --;
			}
			else 
			{
				index = 3;
			}
		}
		else if (args.Value == 1)
		{
			transform.Rotate(rotationAngle);

			if (index < 3)
			{
				index ++;
			}
			else
			{
				index = 0;
			}
		}
	}
}
