/*
 * Describes an offset as a direction and a length, with the direction always normalized before it
 * is scaled.
 */
using UnityEngine;

[System.Serializable]
public class CameraOffset
{
	[SerializeField]
	private Vector3 direction;
	[SerializeField]
	private float length;

	public Vector3 TotalOffset
	{
		get
		{
			// Example: direction (0,3,4) and length 10 give (0,6,8).
			return this.Direction * this.Length;
		}
	}

	public float Length
	{
		get
		{
			return length;
		}
		set
		{
			length = value;
		}

	}

	public Vector3 Direction
	{
		get
		{
			return direction.normalized;
		}
	}
}
