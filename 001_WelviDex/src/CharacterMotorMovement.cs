/*
 * Holds ground, air and fall settings plus the live motion state (velocity, acceleration, input,
 * collision flags) shared by the character's movement states. The flight states overwrite Velocity
 * each frame, toggle UseGravity and store the CollisionFlags returned by CharacterController.Move
 * here. Values read from this object are therefore whatever the last active state wrote.
 */
using UnityEngine;

[System.Serializable]
public class CharacterMotorMovement : CharacterMotor
{
	#region Variables

	public SprintMotor SprintMotor
	{
		get { return sprintMotor; }
	}

	[SerializeField]
	[ReadOnly]
	public Vector2 inputRaw = Vector2.zero;
	[SerializeField]
	[ReadOnly]
	public Vector3 inputMoveDirection = Vector3.zero;

	[System.NonSerialized]
	public Vector3 lastPosition = Vector3.zero;

	public Vector3 Velocity
	{
		get { return velocity; }
		set { velocity = value; }
	}

	public Vector3 Acceleration
	{
		get { return acceleration; }
		set { acceleration = value; }
	}

	/// <summary>
	/// Exposed read-only; the flying state multiplies it by the character's mass to get its gravity
	/// pull.
	/// </summary>
	public float Gravity
	{
		get { return gravity; }
	}

	/// <summary>
	/// Turned off while dashing and for 1.5 s after the first flap of a flap chain, then turned
	/// back on by those states.
	/// </summary>
	public bool UseGravity
	{
		get { return useGravity; }
		set { useGravity = value; }
	}

	public float AccelerationStrength
	{
		get { return accelerationStrength; }
		set { accelerationStrength = value; }
	}

    public FloatStat MovementRunSpeedScale
    {
        get { return movementRunSpeedScale; }
        set { movementRunSpeedScale = value; }
    }

    public float MaxFallSpeed
    {
        get { return maxFallSpeed; }
        set { maxFallSpeed = value; }
    }

    public FloatStat MovementSpeed
    {
        get { return movementSpeed; }
        set { movementSpeed = value; }
    }

    public FloatStat SneakingSpeedScale
    {
        get { return sneakingSpeedScale; }
        set { sneakingSpeedScale = value; }
    }

    public FloatStat SneakingRunSpeedScale
    {
        get { return sneakingRunSpeedScale; }
        set { sneakingRunSpeedScale = value; }
    }

    public float TurnRate
    {
        get { return turnRate; }
        set { turnRate = value; }
    }

    public FloatStat MovementWalkSpeedScale
    {
        get { return movementWalkSpeedScale; }
        set { movementWalkSpeedScale = value; }
    }

	public float FallingAccelerationMultiplier
	{
		get { return fallingAccelerationMultiplier; }
		set { fallingAccelerationMultiplier = value; }
	}

	/// <summary>
	/// Gets the air rotation control.
	/// </summary>
	/// <value>The air rotation control.</value>
	public float AirRotationControl
	{
		get { return airRotationControl; }
	}
    /// <summary>
    /// Gets the air speed control.
    /// </summary>
    /// <value>The air speed control.</value>
    public float AirSpeedControl
    {
        get { return airSpeedControl; }
    }

    public Vector3 ForwardAtEnter
    {
        get { return forwardAtEnter; }
        set { forwardAtEnter = value; }
    }

	/// <summary>
	/// Holds the flags returned by the last CharacterController.Move call in the flying and block
	/// states, telling which sides touched geometry during that step.
	/// </summary>
	public CollisionFlags CollisionFlags
	{
        get { return collisionFlags; }
        set { collisionFlags = value; }
	}

	public float VelocityLossWhenNoInput
	{
		get { return velocityLossWhenNoInput; }
	}

	public float MaxVelocitySlope
	{
		get { return maxVelocitySlope;}
		set { maxVelocitySlope = value; }
	}

	#endregion

	#region Unserialized Variables

	[ReadOnly]
	[SerializeField]
	Vector3 acceleration;

	Vector3 forwardAtEnter;

	[System.NonSerialized]
	[ReadOnly]
	CollisionFlags collisionFlags;

	/// <summary>
	/// Private with no SerializeField, so Unity does not save it and it starts at zero on every
	/// load; the flight states replace it each frame with facing times speed.
	/// </summary>
	Vector3 velocity;

	[System.NonSerialized]
	public float pushDownOffset;

	#endregion

	#region Serialized Variables

	[Header("General")]
	[SerializeField]
	float gravity = 9.81f;

	[SerializeField]
	bool useGravity = true;

	[SerializeField]
	float maxFallSpeed = 20.0f;

	[Header("Falling")]
	[SerializeField]
	float airRotationControl = 10.0f;

    [SerializeField]
    float airSpeedControl = 10.0f;

	/// <summary>
	/// The Range attribute keeps this multiplier within 0–1 in the inspector only; the property
	/// setter does not clamp.
	/// </summary>
	[Header("Freefalling")]
	[SerializeField]
	[Range( 0, 1 )]
	float fallingAccelerationMultiplier = 1.0f;

	[Header("Ground")]
	[SerializeField]
	float accelerationStrength = 8.0f;

	[SerializeField]
	float turnRate = 1.0f;

	/// <summary>
	/// NonSerialized, so it always starts at 6.8 and no inspector value applies; change it through
	/// the MovementSpeed setter.
	/// </summary>
	[System.NonSerialized]
	FloatStat movementSpeed = new FloatStat( 6.8f );

	[SerializeField]
	FloatStat movementRunSpeedScale = new FloatStat( 1.0f );

	[SerializeField]
	FloatStat movementWalkSpeedScale = new FloatStat( 0.2f );

	[SerializeField]
	FloatStat sneakingSpeedScale = new FloatStat( 0.2f );

	[SerializeField]
	FloatStat sneakingRunSpeedScale = new FloatStat( 0.5f );

	[SerializeField]
	float maxVelocitySlope = 45.0f;

	// Sprinting
	[SerializeField]
	SprintMotor sprintMotor = new SprintMotor();

	/// <summary>
	/// Also limited to 0–1 by its Range attribute and exposed through a getter only.
	/// </summary>
	[Header("Landing")]
	[SerializeField]
	[Range( 0, 1 )]
	float velocityLossWhenNoInput = 0.5f;

	#endregion
}
