/*
 * Base component that teleports a player, through a faded sequence, to the spawn point
 * Teleporter's ClosestRespawn returns for the player's position. The static IsRespawning flag is
 * shared by all respawners, so only one respawn runs at a time. The instance that set it records
 * this in ownsRespawn and clears the flag if it is destroyed mid-sequence.
 */
using System.Collections.Generic;
using WelviDex;
using WelviDex.Extensions;
using MovementEffects;
using UnityEngine;

public class Respawner : MonoBehaviour
{

    public static bool IsRespawning { get; protected set; }


    private Timing timing;

    private bool ownsRespawn;

    protected virtual void Awake()
    {
        timing = gameObject.GetOrAddComponent<Timing>();
    }

    protected virtual void OnDestroy()
    {
        if(ownsRespawn) { IsRespawning = false; ownsRespawn = false; }
    }

    protected void Respawn(Player player)
    {
        // We are already respawning, no need to do it again.
        if(IsRespawning) { return; }

        timing.RunCoroutineOnInstance(DoRespawn(player));
    }

    private IEnumerator<float> DoRespawn(Player player)
    {
        IsRespawning = true;
        ownsRespawn = true;

        try
        {
            // Position and rotation are captured before the sequence starts, so player movement
            // during the fade does not change the destination.
            SpawnPoint respawn = Singleton<Teleporter>.Instance.ClosestRespawn(player.CachedTransform.position, true);

            Vector3 position = respawn.Position;
            Quaternion rotation = respawn.Rotation;


            AnalyticsDispatch.SendEvent("respawn");


            yield return timing.RunAndWaitUntilDone(TeleporterUtility.RespawnSequence(player, timing, position, rotation, new TeleporterUtility.RespawnConfiguration()
            {
                FadeIn = true,
                FadeOut = true,
                FadeInColor = Color.white,
                FadeOutColor = Color.white
            }), false);
        }
        finally
        {
            // The flag is cleared once the teleport sequence finishes or is interrupted, so repeated triggers
            // during the fade are ignored.
            IsRespawning = false;
            ownsRespawn = false;
        }
    }

}
