/*
 * Turns the player's animation events into footstep, landing and lantern sounds plus pooled
 * particles. A run or walk step plays only when a base or lantern animator layer has the most
 * weight, the horizontal speed fits the step kind, and a shared 0.1 s cooldown has ended; each
 * accepted step restarts that cooldown. CallFootstep plays a water sound by depth, or a surface
 * sound and particle for the ground below. Start subscribes to the player's state changes to spawn
 * landing impacts, and OnDestroy unsubscribes.
 */
using DarkTonic.MasterAudio;
using WelviDex.Extensions;
using Pathfinding;
using UnityEngine;

public class FootSteps : MonoBehaviour
{
    #region Enums
    /// <summary>
    /// Values come from casting animator layer indices, so their order must match the Animator's
    /// layer order. An index past Sneak equals none of these names.
    /// </summary>
    private enum AukAnimationLayers
    {
        BaseLayer,
        FullBodyGestures,
        InAir,
        EqLantern,
        WieldLantern,
        Sneak
    }

    #endregion

    private const string LANTERN_BRINGFORTH = "lantern_bringForth";
    private const string LANTERN_PUTBACK = "lantern_putBack";
    private const string LANDING_SMOOTHMAIN = "landing_smoothMain";
    private const string STEP_WATERMEDIUM = "step_waterMedium";
    private const string STEP_WATERHIGH = "step_waterHigh";

    #region References


    [Header("Step Particles")]
    [SerializeField] GameObject stepStone;
    [SerializeField] GameObject stepDirt;
    [SerializeField] GameObject stepGrass;
    [SerializeField] GameObject stepSand;
    [SerializeField] GameObject stepWater;

    [Header("Impact particles")]
    [SerializeField] GameObject impactStone;
    [SerializeField] GameObject impactDirt;
    [SerializeField] GameObject impactGrass;

    WaterTrigger waterTrigger;
    #endregion
    public Transform leftFoot;
    public Transform rightFoot;
    Timer footstepTimer;

    Player player;


    public float runVolumeMultiplier = 1.0f;
    public float walkColumeMultiplier = 0.5f;
    public float jumpVolumeMultiplier = 1.1f;

    #region cooldown
    /// <summary>
    /// Seconds that must pass after an accepted step before the next run or walk step is allowed.
    /// </summary>
    float footstepCooldown = 0.1f;
    
    void Awake()
    {
        // Started in Awake so a timer exists before the first animation event. The first step can
        // play only after the cooldown has run out.
        footstepTimer = new Timer(footstepCooldown);
        footstepTimer.Start();
    }
    #endregion

    // Use this for initialization
    void Start()
    {
        player = GetComponentInParent<Player>();
        player.Visitor.OnStateChange += OnPlayerStateChange;
        waterTrigger = player.GetComponent<WaterTrigger>();
    }

    void OnPlayerStateChange(State<Player> state)
    {
        // A landing is counted only when Grounded is entered straight from AfterLanding. Sand,
        // both metals and Unknown reuse the stone impact, and surfaces not listed spawn nothing.
        if (state.Name == "Grounded" && player.Visitor.LastStateName == "AfterLanding")
        {
            switch (player.SurfaceBelow)
            {
                case SurfaceType.Stone:
                    SpawnParticle(impactStone, player.FeetPosition);
                    break;
                case SurfaceType.Sand:
                    SpawnParticle(impactStone, player.FeetPosition);
                    break;
                case SurfaceType.Grass:
                    SpawnParticle(impactGrass, player.FeetPosition);
                    break;
                case SurfaceType.HeavyMetal:
                    SpawnParticle(impactStone, player.FeetPosition);
                    break;
                case SurfaceType.LightMetal:
                    SpawnParticle(impactStone, player.FeetPosition);
                    break;
                case SurfaceType.Unknown:
                    SpawnParticle(impactStone, player.FeetPosition);
                    break;
                default:
                    break;
            }
        }
    }

    private void OnDestroy()
    {
        player.Visitor.OnStateChange -= OnPlayerStateChange;
    }


    void RightStep()
    {
        // A run step needs a base or lantern layer to dominate, speed at or above the walking
        // threshold, a finished cooldown, and movement allowed.
        if (IsAnyAnimationLayerDominant(AukAnimationLayers.BaseLayer, AukAnimationLayers.WieldLantern, AukAnimationLayers.EqLantern) && CanTakeRunStep())
        {
            CallFootstep(rightFoot, runVolumeMultiplier);
            // A fresh timer restarts the cooldown, so the other foot's event within 0.1 s is
            // dropped.
            footstepTimer = new Timer(footstepCooldown);
            footstepTimer.Start();
        }
    }

    void LeftStep()
    {
        if (IsAnyAnimationLayerDominant(AukAnimationLayers.BaseLayer, AukAnimationLayers.WieldLantern, AukAnimationLayers.EqLantern) && CanTakeRunStep())
        {
            CallFootstep(leftFoot, runVolumeMultiplier);
            footstepTimer = new Timer(footstepCooldown);
            footstepTimer.Start();
        }
    }

    /// <summary>
    /// Walk variant, played at walking speed with half volume by default. Walk events are ignored
    /// while running, and run events while walking.
    /// </summary>
    void RightWalkStep()
    {
        if (IsAnyAnimationLayerDominant(AukAnimationLayers.BaseLayer, AukAnimationLayers.WieldLantern, AukAnimationLayers.EqLantern) && CanTakeWalkStep())
        {
            CallFootstep(rightFoot, walkColumeMultiplier);
            footstepTimer = new Timer(footstepCooldown);
            footstepTimer.Start();
        }
    }

    void LeftWalkStep()
    {
        if (IsAnyAnimationLayerDominant(AukAnimationLayers.BaseLayer, AukAnimationLayers.WieldLantern, AukAnimationLayers.EqLantern) && CanTakeWalkStep())
        {
            CallFootstep(leftFoot, walkColumeMultiplier);
            footstepTimer = new Timer(footstepCooldown);
            footstepTimer.Start();
        }
    }

    bool CanTakeWalkStep()
    {
        return IsWalking() && footstepTimer.IsDone() && player.MovementAllowed;
    }

    bool CanTakeRunStep()
    {
        return !IsWalking() && footstepTimer.IsDone() && player.MovementAllowed;
    }

    /// <summary>
    /// Jump and DefaultLanding skip the layer, speed and cooldown checks and leave the timer alone.
    /// CallFootstep still requires the player to be grounded.
    /// </summary>
    void Jump()
    {
        CallFootstep(rightFoot, jumpVolumeMultiplier); // For now, just right footprints
    }

    public void DefaultLanding()
    {
        CallFootstep(rightFoot, jumpVolumeMultiplier); // For now, just right footprints
    }

    public void BringForthLantern()
    {
        MasterAudio.PlaySound3DFollowTransformAndForget(LANTERN_BRINGFORTH, player.CachedTransform);
    }

    public void PutAwayLantern()
    {
        MasterAudio.PlaySound3DFollowTransformAndForget(LANTERN_PUTBACK, player.CachedTransform);
    }

    public void SmoothLanding()
    {
        MasterAudio.PlaySound3DFollowTransformAndForget(LANDING_SMOOTHMAIN, rightFoot);
    }



    /// <summary>
    /// Calls the audio manager to create a footstep sound and a particle effect
    /// </summary>
    /// <param name="footPosition">Footposition to play sound and spawn particle on</param>
    /// <param name="volume">Optional volume for sound</param>
    void CallFootstep(Transform footPosition, float volume)
    {
        // Reads Player.Instance rather than the cached parent player. While airborne, no sound or
        // particle is made.
        if (Player.Instance.Grounded == false)
        {
            return;
        }
        // Water overrides the surface. Depth below 0.3 plays the medium splash and 0.3 or more the
        // high one, so 0.25 gives medium. No particle or surface sound follows.
        if (IsInWater())
        {
            if (waterTrigger.WaterDepth < 0.3f)
                MasterAudio.PlaySound3DAtTransformAndForget(STEP_WATERMEDIUM, footPosition, volume);
            else
                MasterAudio.PlaySound3DAtTransformAndForget(STEP_WATERHIGH, footPosition, volume);
            return;
        }

        // Sound and particle are chosen separately. Every surface gets a sound name, but surfaces
        // missing from the switch below, such as Dirt or Snow, spawn no particle.
        string surfaceSound = SurfaceAudioUtility.GetAudioStringForSurface(player.SurfaceBelow);
        MasterAudio.PlaySound3DAtTransformAndForget(surfaceSound, footPosition, volume);
        switch (player.SurfaceBelow)
        {
            case SurfaceType.Grass:
                SpawnParticle(stepGrass, footPosition.position);
                break;
            case SurfaceType.LightMetal:
                SpawnParticle(stepStone, footPosition.position);
                break;
            case SurfaceType.HeavyMetal:
                SpawnParticle(stepStone, footPosition.position);
                break;
            case SurfaceType.Sand:
                SpawnParticle(stepSand, footPosition.position);
                break;
            case SurfaceType.Stone:
                SpawnParticle(stepStone, footPosition.position);
                break;
            case SurfaceType.StoneIndoors:
                SpawnParticle(stepStone, footPosition.position);
                break;
            case SurfaceType.WaterLow:
                SpawnParticle(stepWater, footPosition.position);
                break;
            case SurfaceType.Unknown:
                SpawnParticle(stepStone, footPosition.position);
                break;
            default:
                break;
        }
    }

    void SpawnParticle(GameObject prefab, Vector3 position)
    {
        // Nothing spawns when the prefab slot is empty or the player has effects turned off. The
        // pool is keyed by the prefab's name.
        if (prefab == null || player.SpawnEffects == false)
            return;
        Singleton<ObjectPool>.Instance.GetObjectForType(prefab.name, true, position);
    }
    bool IsAnyAnimationLayerDominant(params AukAnimationLayers[] layers)
    {
        Animator animator = GetComponent<Animator>();
        AukAnimationLayers dominantLayer = GetDominantLayer(animator);
        foreach (var layer in layers)
        {
            if (dominantLayer == layer)
                return true;
        }
        return false;
    }


    bool IsAnimationLayerDominant(AukAnimationLayers layer)
    {
        Animator animator = GetComponent<Animator>();
        return (layer == GetDominantLayer(animator));
    }

    /// <summary>
    /// Picks the layer with strictly the greatest weight. Ties keep the lower index, and all-zero
    /// weights give BaseLayer. Weights 1, 0, 0, 0.6 give BaseLayer, since 0.6 does not exceed 1.
    /// </summary>
    AukAnimationLayers GetDominantLayer(Animator animator)
    {
        int activeLayerIndex = 0;
        float weight = 0.0f;

        for (int i = 0; i < animator.layerCount; i++)
        {
            float layerWeight = animator.GetLayerWeight(i);
            if (layerWeight > weight)
            {
                weight = layerWeight;
                activeLayerIndex = i;
            }
        }

        return (AukAnimationLayers)(activeLayerIndex);
    }



    bool IsWalking()
    {
        // Only horizontal speed counts, so falling has no effect: 3.4 is walking and 3.5 is
        // running.
        return player.Velocity.Horizontal().magnitude < 3.5f;
    }

    bool IsInWater()
    {
        return waterTrigger.inWater;
    }
}
