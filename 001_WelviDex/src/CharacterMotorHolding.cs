/*
 * Tracks the object the character carries and whether it may be dropped; IsHolding is true exactly
 * when HoldingObject is non-null.
 */
using UnityEngine;

[System.Serializable]
public class CharacterMotorHolding : CharacterMotor
{
	[SerializeField]
	GameObject holdingObject;

	[SerializeField]
	public GameObject attachPoint;

	[SerializeField]
	bool allowedToDrop = true;

	public GameObject HoldingObject
	{
		get { return holdingObject; }
		set { holdingObject = value; }
	}

	public bool IsHolding
	{
		get { return HoldingObject != null; }
	}

	public bool AllowedToDrop
	{
		get { return allowedToDrop; }
        set { allowedToDrop = value; }
	}
}
