using UnityEngine;

/// <summary>
/// Throw direction and strength for thrown objects.
/// </summary>
[System.Serializable]
public class CharacterThrowing : CharacterMotor
{
	[SerializeField]
	Vector3 velocityDirection = Vector3.one;

	/// <summary>
	/// Gets or sets the direction the object is thrown in.
	/// </summary>
	/// <value>The velocity direction.</value>
	public Vector3 VelocityDirection
	{
		get { return velocityDirection; }
		set { velocityDirection = value; }
	}

	[SerializeField]
	float throwingStrength = 10.0f;

	public float ThrowingStrength
	{
		get { return throwingStrength; }
		set { throwingStrength = value; }
	}
}
