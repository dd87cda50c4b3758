using UnityEngine;

/// <summary>
/// Moves the player to a spawn point in another level, either on trigger entry or when Transition
/// is called directly.
/// </summary>
public class SceneSwitcher : MonoBehaviour
{
    [SerializeField]
    protected int spawnPointIndex;
    [SerializeField]
    protected bool transitionOnTrigger = true;
    [SerializeField]
    protected float fadeOutTime = 1.5f;

    /// <summary>
    /// The index for this level's spawnpoint to load when
    /// transitioning to it. For instance, if 0, then we're
    /// looking for the 0th spawn point.
    /// </summary>
    public int SpawnPointIndex
    {
        get { return spawnPointIndex; }
    }

    /// <summary>
    /// Whether or not we switch to a level when the player
    /// triggers our collider.
    /// </summary>
    public bool TransitionOnTrigger
    {
        get { return transitionOnTrigger; }
    }

    void OnTriggerEnter(Collider other)
    {
        if (!TransitionOnTrigger)
        {
            return;
        }
        
		// Only colliders carrying a Player component start a transition.
		if (other.GetComponent<Player>() != null)
        {
			Transition ();
		}
    }
    
    /// <summary>
    /// Call to transition to the next container.
    /// </summary>
    public virtual void Transition()
    {
        // SpawnPointIndex picks which of the teleporter's spawn points the player is placed at.
        SpawnPoint spawnPoint = Teleporter.Instance.GetSpawnPointFromIndex(SpawnPointIndex);

        Player.Instance.ResetVelocity();
        // The player's transformation is locked and input disabled until the teleporter finishes
        // loading the level.
        Player.Instance.TransformAbility.Lock();
        Player.Instance.AllowInput = false;
        Player.Instance.AllowJump(false);
        Teleporter.Instance.SetSpawnPoint(spawnPoint);
        Teleporter.Instance.LoadLevel(true, fadeOutTime);
    }
}
