using WelviDex.Storage;
using Quests;
using UnityEngine;

/// <summary>
/// Scene switcher used exclusively for acts with and ending and that
/// resolves a given act. This switcher also saves the game.
/// </summary>
public class EndingSceneSwitcher : SceneSwitcher
{
    [SerializeField]
    private QuestReference questReference;
    
    private IStorage storage;

    private void Awake()
    {
        // Storage is resolved in Awake, so Transition must not run before this object has awoken.
        storage = ServiceLocator.Resolve<IStorage>();
    }

    /// <summary>
    /// Resolves the act for a player and saves the game while transitioning
    /// to the next part of the game.
    /// </summary>
    public override void Transition()
    {

        // Saves the game state
        QuestManager.ResolveAct(questReference);
        // The act is resolved before saving so the saved state includes the resolution.
        storage.Save();

        SpawnPoint spawnPoint = Teleporter.Instance.GetSpawnPointFromIndex(SpawnPointIndex);

        Player.Instance.ResetVelocity();
        Player.Instance.AllowInput = false;
        Player.Instance.AllowJump(false);
        Teleporter.Instance.SetSpawnPoint(spawnPoint);
        // Unlike the base class, this passes false to LoadLevel and does not lock
        // TransformAbility.
        Teleporter.Instance.LoadLevel(false, fadeOutTime);
    }
}
