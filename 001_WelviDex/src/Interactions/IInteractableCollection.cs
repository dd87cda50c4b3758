namespace Interactions
{
    /// <summary>
    /// The interactions available to the player right now.
    /// </summary>
    public interface IInteractableCollection
    {
        bool AddAvailableInteraction(Interaction interactable);

        bool RemoveAvailableInteraction(Interaction interactable);
    }
}
