/*
 * Stores jump tuning and the current jumping flag for a jump motor; the class keeps values only
 * and contains no jump logic.
 */
using UnityEngine;

[System.Serializable]
public class CharacterMotorJumping : CharacterMotor
{
	#region Variables

	[SerializeField]
	float baseHeight = 1.0f;

	[SerializeField]
	float steepPerpAmount = 0.5f;

	/// <summary>
	/// Clamped to 1–89 degrees in the inspector and exposed through a getter only, so it changes
	/// only through serialized data.
	/// </summary>
	[SerializeField]
	[Range( 1f, 89f )]
	float maxSlope = 65.0f;

	[SerializeField]
	Vector3 jumpDir = Vector3.up;

	[SerializeField]
	float perpAmount;

	[SerializeField]
	bool jumping;

	#endregion

	#region Properties

	public float BaseHeight
	{
		get { return baseHeight; }
		set { baseHeight = value; }
	}

	public float SteepPerpAmount
	{
		get { return steepPerpAmount; }
		set { steepPerpAmount = value; }
	}

	public float PerpAmount
	{
		get { return perpAmount; }
		set { perpAmount = value; }
	}

	public Vector3 JumpDir
	{
		get { return jumpDir; }
		set { jumpDir = value; }
	}

	public bool IsJumping
	{
		get { return jumping; }
        set { jumping = value; }
	}

	public float MaxSlope
	{
		get { return maxSlope; }
	}

	#endregion
}
