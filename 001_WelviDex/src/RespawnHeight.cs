using UnityEngine;

/// <summary>
/// Respawns the player whenever their height leaves the band between lowerLimit and upperLimit.
/// </summary>
public class RespawnHeight : Respawner
{

    private Player player;

    [SerializeField]
    private float upperLimit = 500f;
    [SerializeField]
    private float lowerLimit = -500f;

    private void Start()
    {
        player = Player.Instance;
    }

    /// <summary>
    /// Runs in LateUpdate so it checks the position after this frame's movement has been applied.
    /// </summary>
    public void LateUpdate()
    {
        // Obviously we need a player, if we don't have one then don't put his ass back into the level.
        if(player != null)
        {
            // Both bounds are strict: a height exactly equal to either limit does not trigger a
            // respawn.
            if(IsAboveUpperLimit(player.CachedTransform) || IsBelowLowerLimit(player.CachedTransform))
            {
                Respawn(player);
            }
        }
    }

    private bool IsAboveUpperLimit(Transform transform)
    {
        return transform.position.y > upperLimit;
    }
    private bool IsBelowLowerLimit(Transform transform)
    {
        return transform.position.y < lowerLimit;
    }

}
