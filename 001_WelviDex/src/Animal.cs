/*
 * Base for animals that get DoUpdate calls from the AnimalUpdater only while their world piece is
 * active. The added flag limits removal to animals that were actually added, whether removal comes
 * from Inactivate, disabling or destruction. The null checks cover the case where the updater is
 * already gone.
 */
using UnityEngine;

public abstract class Animal : MonoBehaviour, IActivateWorldReceiver, IInactivateWorldReceiver
{
    private bool added;

    public void Activate(WorldPiece piece)
    {
        Singleton<AnimalUpdater>.Instance.Add(this);
        added = true;
    }

    public void Inactivate(WorldPiece piece)
    {
        if(added)
        {
            Singleton<AnimalUpdater>.Instance.Remove(this);
            added = false;
        }
    }

    protected virtual void OnDisable()
    {
        if(added && Singleton<AnimalUpdater>.Instance != null)
        {
            Singleton<AnimalUpdater>.Instance.Remove(this);
            added = false;
        }
    }

    protected virtual void OnDestroy()
    {
        if (added && Singleton<AnimalUpdater>.Instance != null)
        {
            Singleton<AnimalUpdater>.Instance.Remove(this);
            added = false;
        }
    }

    public virtual void DoUpdate()
    {
        
    }
}
