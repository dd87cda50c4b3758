/// <summary>
/// What a surface is made of (it decides the footstep sounds).
/// </summary>
public enum SurfaceType
{
    Unknown = 0,
    Stone,
    StoneIndoors,
    Grass,
    Sand,
    Dirt,
    Mud,
    Snow,
    Ice,
    Crystal,
    Hay,
    Leaf,
    Fabric,
    LightMetal,
    HeavyMetal,
    WaterLow,
    WoodPlanks,
    WoodSolid
}
