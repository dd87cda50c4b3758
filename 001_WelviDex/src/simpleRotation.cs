/*
 * Spins the object every frame by adding per-axis speeds, scaled by TimeManager.GlobalDeltaTime,
 * to its local Euler angles.
 */
using UnityEngine;

public class simpleRotation : MonoBehaviour 
{
	public float rotationSpeedX;
	public float rotationSpeedY;
	public float rotationSpeedZ;

	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
        // Speeds are degrees per unit of GlobalDeltaTime: 90 on Y with a delta of 0.5 adds 45
        // degrees.
        transform.localEulerAngles += new Vector3(rotationSpeedX, rotationSpeedY, rotationSpeedZ)
            * TimeManager.GlobalDeltaTime;
	}
}
