/*
 * Carries slide tuning and the sliding flag for a slide motor; the class holds data only and
 * performs no sliding itself.
 */
using UnityEngine;

[System.Serializable]
public class CharacterMotorSliding : CharacterMotor
{
	#region Variables

	public float RotationLerpSpeed
	{
		get { return rotationLerpSpeed; }
        set { rotationLerpSpeed = value; }
	}

	public float SlideAcelerationStrength
	{
		get { return slideAcelerationStrength; }
        set { slideAcelerationStrength = value; }
	}

	public float SlideMaxSpeed
	{
		get { return slideMaxSpeed; }
        set { slideMaxSpeed = value; }
	}

	public float InputAccelerationMultiplier
	{
		get { return inputAccelerationMultiplier; }
		set { inputAccelerationMultiplier = value; }
	}

	public bool IsSliding
	{
		get { return isSliding; }
		set { isSliding = value; }
	}

	public float UpperSlopeLimit
	{
		get { return upperSlopeLimit; }
		set { upperSlopeLimit = value; }
	}

	public float SlopeZeroEpsilon
	{
		get { return slopeZeroEpsilon; }
	}

	#endregion

	#region Serialized Variables

	/// <summary>
	/// Limited to 0–45 degrees in the inspector, and 0 by default because the field has no
	/// initializer.
	/// </summary>
	[SerializeField]
	[Range( 0, 45 )]
	float upperSlopeLimit;

	/// <summary>
	/// Serialized, so a starting sliding state can be saved with the scene or prefab.
	/// </summary>
	[SerializeField]
	bool isSliding;

	[SerializeField]
	float slideAcelerationStrength = 15.0f;

	[SerializeField]
	float slideMaxSpeed = 15.0f;

	[SerializeField]
	float inputAccelerationMultiplier = 1.0f;

	[SerializeField]
	float rotationLerpSpeed = 10.0f;

	/// <summary>
	/// Exposed through a getter only, so changing it requires editing serialized data.
	/// </summary>
	[SerializeField]
	float slopeZeroEpsilon = 0.000005f;

	#endregion
}
