/*
 * Main bird flight state. Each Act builds a new speed along the player's facing from a one-time
 * start boost, bank braking, timed flaps and pitch-dependent gravity, moves the
 * CharacterController, then rotates by StepFlight plus an optional obstacle-avoidance offset.
 * Three timers drive flapping: a cooldown between flaps, a delay from the flap trigger to its
 * speed gain, and an interval within which successive flaps climb the FlappyValues ladder. Enter
 * restarts the timers and the flight distance; Exit stops any pending gravity coroutine.
 */
using UnityEngine;
using DarkTonic.MasterAudio;

public class PBirdFlyingState<T> : StateTemplate<T>
{
	#region Member Variables

	private readonly Player player;

	private Timer flappyTimer;

	private Timer flappyInterval;

	private Timer flapDelay;

	private int flappyValueIndex;

	private bool shouldFlap;

	private Coroutine gravityRoutine;

	private float currentFlightDistance;

	#endregion

	#region Constructors

	public PBirdFlyingState( T data ) : base( data )
	{
		// Get the player reference
		player = GetData<Player>();

			// Setup timers
		flapDelay = new Timer( 0 );
		// Zero-length placeholders; Enter sets the real lengths from the Flying motor before
		// starting them.
		flappyInterval = new Timer( 0 );
		flappyTimer = new Timer( 0 );
	}
	#endregion

	#region Helper

	private bool IsBanking
	{
		// Counts any nonzero bank input, including negative values that ApplyBanks clamps to zero,
		// so it can block flapping even when no braking happens.
		get { return player.BankLeftAbility.Value != 0f || player.BankRightAbility.Value != 0f; }
	}
	#endregion

	#region State methods

	public override void Enter( StateVisitor<T> visitor, string[] args )
	{
        // Setup flapping
        flappyTimer.Length = player.Flying.FlapCooldown;
		flappyTimer.Start();
		flappyInterval.Length = player.Flying.FlappyInterval;
		flappyInterval.Start();
		flapDelay.Length = player.Flying.FlapDelay;
		flapDelay.Start();
		shouldFlap = false;
		MusicHandler.Instance.CurrentPlayerState = MusicHandler.PlayerState.Flying;
		MasterAudio.FireCustomEvent( "playerTransform", player.CachedTransform );
		currentFlightDistance = 0f;
    }

	public override void Exit( StateVisitor<T> visitor )
    {
        if( gravityRoutine != null )
            player.StopCoroutine( gravityRoutine );
    }
	#endregion

	#region Guards

	public bool GuardFalling()
	{
		return player.TransformAbility.Value && player.ChangeStateAllowed;
	}

	public bool GuardWind()
	{
		return player.Flying.IsInWind;
	}

	#endregion

	#region state logic (Act)

	public override void Act( StateVisitor<T> visitor )
	{
		// When a chain has moved past its first value and the interval runs out without another
		// flap, the chain drops back to the first flappy value.
		if( flappyValueIndex != 0 && flappyInterval.ResetIfDone() )
		{
			flappyValueIndex = 0;
			flappyInterval.Start();
		}

		Move();

		// Move the player
		Vector3 stepFlightValue = player.StepFlight();

		// Handle assisted flight when diving
		if( player.FlightHelper.Enabled )
		{
			var steeringOffset = Vector3.zero;
			if( player.Velocity.sqrMagnitude > player.FlightHelper.SpeedActivationThreshold * player.FlightHelper.SpeedActivationThreshold )
            {
                steeringOffset = GetSteeringOffset( player.FlightHelper.RaySpread );
                steeringOffset *= ( player.Flying.HorizontalTurnSpeed * player.Flying.VerticalTurnSpeed ) * 0.5f *
                    player.FlightHelper.Sensitivity;
            }

			stepFlightValue += steeringOffset;
		}

		player.CachedTransform.Rotate( stepFlightValue * TimeManager.GlobalDeltaTime );
	}

	private void Move()
	{
		var currentSpeed = player.Movement.Velocity.magnitude;
		var newSpeed = currentSpeed;

		if( !player.Flying.BoostedAfterLanding )
		{
			newSpeed += player.Flying.StartVelocityBoost;
			player.Flying.BoostedAfterLanding = true;
		}

		var speedLostDuringFalling = ApplyBanks( currentSpeed );
		// Braking is per second: BreakingPower 10 with one full bank gives 10, so a 0.02 s frame
		// loses 0.2.
		newSpeed -= speedLostDuringFalling * TimeManager.GlobalDeltaTime;

		// Player is flapping wings
		if( player.FlapAbility.Value && flappyTimer.IsDone() && !IsBanking && !shouldFlap )
		{
			player.BirdFormSet.AnimatorReference.SetTrigger( "flap" );
			shouldFlap = true;
			flapDelay.Start();
		}

		// Speed is granted only after FlapDelay has elapsed since the trigger, 0.5 s by default.
		if( shouldFlap && flapDelay.ResetIfDone() )
		{
			newSpeed += player.Flying.FlappyValues[flappyValueIndex];
			flappyTimer.Start();
			shouldFlap = false;

			player.RaiseOnFlap( new Player.PlayerEventArgs( player ) );

			// The first flap of a chain suspends gravity for 1.5 s through a coroutine kept in a
			// field so Exit can stop it.
			if( flappyValueIndex == 0 )
			{
				gravityRoutine = player.StartCoroutine
				(
					Extensions.Chain
					(
						player,
						Extensions.Action( () => player.Movement.UseGravity = false ),
						Extensions.Wait( 1.5f ),
						Extensions.Action( () => player.Movement.UseGravity = true )
					)
				);
			}

			// Flaps landing inside the interval advance the ladder, clamped at the last entry, so
			// with {10, 20, 30} rapid flaps end up adding 30 each.
			if( !flappyInterval.ResetIfDone() )
			{
				flappyValueIndex++;
				flappyValueIndex = Mathf.Clamp( flappyValueIndex, 0, player.Flying.FlappyValues.Length - 1 );
				flappyInterval.Start();
			}
		}

		// Add gravity pull
		if( player.Movement.UseGravity )
		{
			var gravityPull = player.Movement.Gravity * player.Characteristics.Mass;
			// eulerAngles.x lies in [0, 360): nose-down pitches below 90 map to 0.5–1 and nose-up
			// pitches from 270 map to 0–0.5, so level flight adds nothing. Example: x = 45 gives
			// 0.75, and with gravity 9.81 and mass 1 speed grows 4.905 per second.
			var playerX = player.CachedTransform.rotation.eulerAngles.x;
			var lerpAmount = playerX < 90
								 ? ( playerX + 90 ) / 180.0f
								 : ( playerX - 270 ) / 180.0f;
			var gravity = Mathf.Lerp( -gravityPull, gravityPull, lerpAmount );
			newSpeed += gravity * TimeManager.GlobalDeltaTime;
		}
		newSpeed = Mathf.Clamp( newSpeed, 2, player.Flying.MaxVelocity.ModifiedValue );
		
		player.Movement.Velocity = player.CachedTransform.forward.normalized * newSpeed;
		player.Movement.Velocity += -( player.Movement.Velocity.normalized * ( 1f + player.Characteristics.Drag ) * TimeManager.GlobalDeltaTime );

		var moveStep = player.Movement.Velocity * TimeManager.GlobalDeltaTime;
		player.Movement.CollisionFlags = player.Controller.Move( moveStep );

		// Step length is scaled by 0.001 before it feeds both stats; currentFlightDistance resets
		// only in Enter, so LongestFlightStat is given this flight's running total.
		var distanceTraveled = moveStep.magnitude * 0.001f;
		currentFlightDistance += distanceTraveled;
		player.DistanceTraveledStat.Add( distanceTraveled );
		player.LongestFlightStat.Set( currentFlightDistance );
    }

	public Vector3 GetSteeringOffset( float raySpread )
	{
		// Probe length grows with speed: at 40 units per second the rays reach 10 units.
		var rayLength = player.Velocity.magnitude * 0.25f;
		var divingVector = Vector3.zero;

		var raycastUp = new Ray( player.CachedTransform.position, player.CachedTransform.forward + player.CachedTransform.up * raySpread );
		var raycastDown = new Ray( player.CachedTransform.position, player.CachedTransform.forward - player.CachedTransform.up * raySpread );
		var raycastLeft = new Ray( player.CachedTransform.position, player.CachedTransform.forward + player.CachedTransform.right * raySpread );
		var raycastRight = new Ray( player.CachedTransform.position, player.CachedTransform.forward - player.CachedTransform.right * raySpread );

		RaycastHit reference;
		// Each hit adds 1/distance, so nearer geometry pushes harder, e.g. a hit at 2 units
		// contributes 0.5; trigger colliders and zero-distance hits add nothing, avoiding a
		// division by zero. The ray skewed toward +right lowers y and the +up ray raises x,
		// turning the bird away from what it hit.
		if( Physics.Raycast( raycastLeft, out reference, rayLength, (int) player.FlightHelper.LayerMask ) )
			divingVector.y -= !reference.collider.isTrigger && !Mathf.Approximately( reference.distance, 0f )
							  ? ( 1f / reference.distance )
							  : 0f;
		if( Physics.Raycast( raycastRight, out reference, rayLength, (int) player.FlightHelper.LayerMask ) )
			divingVector.y += !reference.collider.isTrigger && !Mathf.Approximately( reference.distance, 0f )
							  ? ( 1f / reference.distance )
							  : 0f;

		if( Physics.Raycast( raycastUp, out reference, rayLength, (int) player.FlightHelper.LayerMask ) )
			divingVector.x += !reference.collider.isTrigger && !Mathf.Approximately( reference.distance, 0f )
							  ? ( 1f / reference.distance )
							  : 0f;

		if( Physics.Raycast( raycastDown, out reference, rayLength, (int) player.FlightHelper.LayerMask ) )
			divingVector.x -= !reference.collider.isTrigger && !Mathf.Approximately( reference.distance, 0f )
							  ? ( 1f / reference.distance )
							  : 0f;

		return divingVector;
	}

	public float ApplyBanks( float currentSpeed )
	{
		var speedLostInFalling = 0f;

		// Below 10 units per second, banking neither brakes nor raises the bank event.
		if( currentSpeed < 10f )
			return speedLostInFalling;

		var banksLeft = Mathf.Max( player.BankLeftAbility.Value, 0f );
		var banksRight = Mathf.Max( player.BankRightAbility.Value, 0f );
		var allBanks = banksLeft + banksRight;
		var bankDir = Player.BankDirection.None;
		if( banksLeft > 0 )
			bankDir |= Player.BankDirection.Left;
		if( banksRight > 0 )
			bankDir |= Player.BankDirection.Right;

		if( allBanks > 0 )
			player.RaiseOnBank( new Player.BankEventArgs( player, bankDir ) );

		speedLostInFalling = player.Flying.BreakingPower * allBanks;
		return speedLostInFalling;
	}
	#endregion
}
