
/// <summary>
/// Dash state: Enter records a wind-tunnel use, turns gravity off, captures the current speed and
/// plays the bird-form entry clip on its layer, calling a layer blend 0.4 s later. Each Act moves
/// the player along its facing at that captured speed plus BoostForce and rotates by StepFlight.
/// Exit restores gravity. Because &amp;&amp; binds before ||, GuardFlying is true once timeDashed
/// reaches DashDuration, or when positive bank input coincides with the 0.1 s safeguard timer.
/// Example: entering at 30 with BoostForce 25 gives a steady 55, since the captured speed never
/// changes.
/// </summary>
public class PBirdDashingState<T> : StateTemplate<T>
{
	#region Variables

	private readonly Player player;

	private float timeDashed;

	private float currentSpeed;

	private Timer safeGuardTimer;

	#endregion

	#region Constructors

	public PBirdDashingState( T data ) : base( data )
	{
		safeGuardTimer = new Timer( 0.1f );
		player = GetData<Player>();
	}

	#endregion

	#region Transition Methods

	public override void Enter( StateVisitor<T> visitor, string[] args )
	{
		safeGuardTimer.Start();

		player.WindTunnelsUsedStat.Add( 1 );
		timeDashed = 0;
		player.Movement.UseGravity = false;
		currentSpeed = player.Velocity.magnitude;
		player.StartCoroutine( Extensions.Chain
		(
			player,
			Extensions.Action( () =>
			{
				player.BirdFormSet.AnimatorReference.SetLayerWeight( Player.ANIMLAYER_BIRD_TRANSFORM, 1 );
				player.BirdFormSet.AnimatorReference.Play( "Enter bird form", Player.ANIMLAYER_BIRD_TRANSFORM );
			} ),
			Extensions.Wait( 0.4f ),
			Extensions.Action( () => MecanimUtility.BlendLayer( player.BirdFormSet.AnimatorReference, Player.ANIMLAYER_BIRD_TRANSFORM, 1, 0, 0.4f ) )
		) );
	}

	public override void Exit( StateVisitor<T> visitor )
	{
		timeDashed = 0;
		player.Movement.UseGravity = true;
	}
	#endregion

	#region Guards

	public bool GuardWind()
	{
		return player.Flying.IsInWind;
	}

	public bool GuardFlying()
	{
		var bankLeft = player.BankLeftAbility.Value;
		var bankRight = player.BankRightAbility.Value;
		var bankRightOrZero = bankRight > 0 ? bankRight : 0;
		var bankLeftOrZero = bankLeft > 0 ? bankLeft : 0;
		var allBanks = bankRightOrZero + bankLeftOrZero;

		// Check for bank usage
		return allBanks > 0 && safeGuardTimer.ResetIfDone() || timeDashed >= player.Flying.DashDuration;
	}
	#endregion

	#region State Methods

	public override void Act( StateVisitor<T> visitor )
	{
		var speed = currentSpeed + player.Flying.BoostForce;
		player.Movement.Velocity = player.CachedTransform.forward.normalized * speed;

		timeDashed += TimeManager.GlobalDeltaTime;

		player.Controller.Move( player.Movement.Velocity * TimeManager.GlobalDeltaTime );

		player.CachedTransform.Rotate( player.StepFlight() * TimeManager.GlobalDeltaTime );
	}
	#endregion

	#region OnTrigger

	public override void OnTriggerEnter( UnityEngine.Collider other, StateVisitor<T> visitor )
	{
	}
	#endregion
}
