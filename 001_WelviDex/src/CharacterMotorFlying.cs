/*
 * Holds the flight tuning values and runtime flags that the bird flying and dashing states read
 * each frame. Serialized fields are set in the inspector. The NonSerialized ones (wind state, the
 * landing boost flag, pitch control) start at their defaults on every load and change only through
 * the setters. The flying state's movement step combines the speed limit, flap boosts and braking
 * stored here.
 */
using UnityEngine;

[System.Serializable]
public class CharacterMotorFlying : CharacterMotor
{
	#region Variables

	[System.NonSerialized]
	bool boostedAfterLanding;

	[System.NonSerialized]
	bool isInWind;

	[System.NonSerialized]
	Vector3 windDir;

	[System.NonSerialized]
	float windVelocityAdd;

	[System.NonSerialized]
	float windRotationalForce;

	[UnityEngine.HeaderAttribute("General Settings")]
	[SerializeField]
	FloatStat maxVelocity = new FloatStat( 100.0f );

	[SerializeField]
	float diveVelocityLimit = 7.0f;

	[SerializeField]
	float horizontalTurnSpeed = 75.0f;

	[SerializeField]
	float verticalTurnSpeed = 75.0f;

	[SerializeField]
	float stabilizeSpeed = 10.0f;

	[System.NonSerialized]
	Player.PitchControl pitchControl = Player.PitchControl.Both;

	[SerializeField]
	float diveSpeed = 100.0f;

	[Header("Boosting")]
	[SerializeField]
	float[] flappySpeedValues = { 10.0f, 20.0f, 30.0f };

	[SerializeField]
	float flapCooldown = 1.0f;

	[SerializeField]
	float flappyInterval = 1.5f;

	[SerializeField]
	float flapDelay = 0.5f;

	/// <summary>
	/// Added once to the current speed on the first flying movement step while BoostedAfterLanding
	/// is false, after which that flag is set.
	/// </summary>
	[SerializeField]
	float startVelocityBoost = 20.0f;

	[Header("Breaking")]
	[SerializeField]
	float breakingPower = 10.0f;

	[Header("Cosmetics")]
	[SerializeField]
	float fovDelta = 10.0f;

	#endregion

	#region Properties

	public float BoostForce
	{
		get { return boostForce; }
		set { boostForce = value; }
	}

    /// <summary>
    /// Gets or sets the diving velocity limit.
    /// </summary>
    /// <value>The diving velocity limit.</value>
    public float DiveVelocityLimit
    {
        get { return diveVelocityLimit; }
        set { diveVelocityLimit = value; }
    }

	public float HorizontalTurnSpeed
	{
		get { return horizontalTurnSpeed; }
		set { horizontalTurnSpeed = value; }
	}

	public float VerticalTurnSpeed
	{
		get { return verticalTurnSpeed; }
		set { verticalTurnSpeed = value; }
	}

	public float StabilizeSpeed
	{
		get { return stabilizeSpeed; }
		set { stabilizeSpeed = value; }
	}

	public float DiveSpeed
	{
		get { return diveSpeed; }
		set { diveSpeed = value; }
	}

	public float DashDuration
	{
		get { return dashDuration; }
		set { dashDuration = value; }
	}

	public FloatStat MaxVelocity
	{
		get { return maxVelocity; }
		set { maxVelocity = value; }
	}

	public bool IsInWind
	{
		get { return isInWind; }
		set { isInWind = value; }
	}

	public Vector3 WindDir
	{
		get { return windDir; }
		set { windDir = value; }
	}

	public float WindVelocityAdd
	{
		get { return windVelocityAdd; }
		set { windVelocityAdd = value; }
	}

	public float WindRotationalForce
	{
		get { return windRotationalForce; }
		set { windRotationalForce = value; }
	}

	public float BreakingPower
	{
		get { return breakingPower; }
		set { breakingPower = value; }
	}

	public float[] FlappyValues
	{
		get { return flappySpeedValues; }
		set { flappySpeedValues = value; }
	}

	public float FlappyInterval
	{
		get { return flappyInterval; }
		set { flappyInterval = value; }
	}

	public bool BoostedAfterLanding
	{
		get { return boostedAfterLanding; }
		set { boostedAfterLanding = value; }
	}

	public float StartVelocityBoost
	{
		get { return startVelocityBoost; }
		set { startVelocityBoost = value; }
	}

	public float FlapCooldown
	{
		get { return flapCooldown; }
	}

	public float FlapDelay
	{
		get { return flapDelay; }
	}

	public float FovDelta
	{
		get { return fovDelta; }
	}

	public Player.PitchControl PitchControl
	{
		get { return pitchControl; }
		set { pitchControl = value; }
	}

	/// <summary>
	/// Still read by the dashing state: the dash ends after dashDuration seconds and holds its
	/// entry speed plus boostForce.
	/// </summary>
	[Header("Legacy")]
	[SerializeField]
	float dashDuration = 2.5f;
	[SerializeField]
	float boostForce = 25.0f;

	#endregion
}
