using UnityEngine;

/// <summary>
/// Holds the direction and speed a recovery move uses.
/// </summary>
[System.Serializable]
public class CharacterRecovery : CharacterMotor
{
	#region Variables

	[SerializeField]
	Vector3 direction;

	public Vector3 Direction
	{
		get { return direction; }
		set { direction = value; }
	}

	[SerializeField]
	float speed;

	public float Speed
	{
		get { return speed; }
		set { speed = value; }
	}

	#endregion

	#region Methods

	/// <summary>
	/// Recover the player.
	/// </summary>
	/// <param name="direction">Direction the player should be heading for recovery.</param>
	/// <param name="velocity">Velocity whose magnitude becomes the recovery speed.</param>
	public void Recover( Vector3 direction, Vector3 velocity )
	{
		// The direction is stored as given and is not normalized. Only the velocity's magnitude is
		// kept, so its own direction is dropped.
		Direction = direction;
		Speed = velocity.magnitude;
	}

	#endregion
}
