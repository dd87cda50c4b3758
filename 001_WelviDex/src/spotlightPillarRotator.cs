/*
 * Rotates this transform when an index slider reports a step.
 */
using UnityEngine;


public class spotlightPillarRotator : MonoBehaviour {

	public Vector3 rotationAngle;
	public Quaternion rotation;

	// Use this for initialization
	void Start () {
		
	}
	

	/// <summary>
	/// A value of 1 rotates by rotationAngle and -1 by its negative; other values are ignored.
	/// </summary>
	public void Input(IndexSliderEventArgs args)
	{
		if (args.Value == -1)
		{
			transform.Rotate(-rotationAngle);
		}
		else if (args.Value == 1)
		{
			transform.Rotate(rotationAngle);

		}
	}

}
