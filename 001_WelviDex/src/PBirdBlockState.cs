/*
 * While the player is inside a blocking wind trigger, turns them toward the trigger's facing and
 * keeps their speed, then returns to Flying once they leave. Enter sets the inside flag, the
 * trigger callbacks update the heading and clear the flag, and Reason reads it.
 */
using UnityEngine;

public class PBirdBlockState<T> : FSMPBaseState<T> where T : Player
{
	#region Variables

	private Player player;

	private Vector3 direction;

	private bool isOnBlockerWind;

	#endregion
	
	#region Constructor

	public PBirdBlockState( string name, T holder, FSMManager<T> stateManager) : base(name, holder, stateManager){}
	
    #endregion

    #region Methods

    public override void Enter()
    {
		player = (Player) GetHolder();

        isOnBlockerWind = true;
	}

    public override void Exit()
    {
    }

	public override string Reason()
    {
		if( !isOnBlockerWind )
		{
			return "Flying";
		}

		return Name;
    }

    public override void Act()
	{
		if( direction != Vector3.zero )
		{
			// The lerp factor is the frame delta, so each frame covers only that fraction of the
			// remaining turn, e.g. 2% at 0.02 s.
			player.CachedTransform.rotation = Quaternion.Lerp( player.CachedTransform.rotation, Quaternion.LookRotation( direction ), TimeManager.GlobalDeltaTime ); 
		}

		player.Movement.Velocity = player.CachedTransform.forward * player.Velocity.magnitude;
		// Drag removes (1 + Drag) × dt from speed each frame; with Drag 0.5 and dt 0.02 that is
		// 0.03.
		player.Movement.Velocity += -( player.Movement.Velocity.normalized * ( 1f + player.Characteristics.Drag ) * TimeManager.GlobalDeltaTime );

		player.Movement.CollisionFlags = player.Controller.Move( player.Movement.Velocity * TimeManager.GlobalDeltaTime );
    }

	public override void OnTriggerStay( Collider other)
    {
        if( other.gameObject.layer == 18 ) // 18 == Unwalkables
        {
            direction = other.transform.forward;
        }
    }

    public override void OnTriggerExit(Collider other)
    {
        if( other.gameObject.layer == 18 ) // 18 == Unwalkables
        {
			isOnBlockerWind = false;
        }
    }

    public override void FixedAct()
	{
	}

	#endregion
}
