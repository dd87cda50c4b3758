/*
 * Maps each surface type to the MasterAudio step sound group name that FootSteps plays for
 * ordinary steps. Several surfaces share one name rather than having their own.
 */
using UnityEngine;


public static class SurfaceAudioUtility
{
    #region surface_sounds
    const string STEP_WATERLOW = "step_waterLow";
    const string STEP_STONE = "step_stone";
    const string STEP_GRASS = "step_grass";
    const string STEP_FABRIC = "step_fabric";
    const string STEP_HAY = "step_hay";
    const string STEP_SAND = "step_sand";
    const string STEP_SNOW = "step_snow";
    const string STEP_ICE = "step_ice";
    const string STEP_LIGHTMETAL = "step_lightMetal";
    const string STEP_HEAVYMETAL = "step_heavyMetal";
    const string STEP_STONEINDOORS = "step_stoneIndoors";
    const string STEP_WOODPLANKS = "step_woodPlanks";
    const string STEP_SOLIDWOOD = "step_woodSolid";
    #endregion

    /// <summary>
    /// Unknown and the default branch both return the stone name, so any value not listed still
    /// yields a non-null name.
    /// </summary>
    public static string GetAudioStringForSurface(SurfaceType surface)
    {
        switch (surface)
        {
            // Crystal shares the ice sound, and Leaf further down shares hay.
            case SurfaceType.Crystal:
                return STEP_ICE;
            // Dirt, Fabric, Mud and HeavyMetal all fall back to the stone sound.
            case SurfaceType.Dirt:
                return STEP_STONE;
            case SurfaceType.Fabric:
                return STEP_STONE;
            case SurfaceType.Grass:
                return STEP_GRASS;
            case SurfaceType.Hay:
                return STEP_HAY;
            case SurfaceType.Ice:
                return STEP_ICE;
            case SurfaceType.LightMetal:
                return STEP_LIGHTMETAL;
            case SurfaceType.HeavyMetal:
                return STEP_STONE;
            case SurfaceType.Mud:
                return STEP_STONE;
            case SurfaceType.Sand:
                return STEP_SAND;
            case SurfaceType.Snow:
                return STEP_SNOW;
            case SurfaceType.Stone:
                return STEP_STONE;
            case SurfaceType.StoneIndoors:
                return STEP_STONEINDOORS;
            // Used only while the player is outside the water trigger; FootSteps plays its own
            // deeper splash sounds before calling this.
            case SurfaceType.WaterLow:
                return STEP_WATERLOW;
            case SurfaceType.WoodPlanks:
                return STEP_WOODPLANKS;
            case SurfaceType.WoodSolid:
                return STEP_SOLIDWOOD;
            case SurfaceType.Leaf:
                return STEP_HAY;
            case SurfaceType.Unknown:
                return STEP_STONE;
            default:
                return STEP_STONE;
        }
    }

}
