/*
 * Main menu screen that chooses which button starts selected. It defaults to the new-game button
 * and switches to continue once storage reports a save. Each frame it falls back to new game while
 * the continue button is not interactable.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using WelviDex.Storage;

public class MainMenuMainPanel : Interface.MenuScreen
{
    [SerializeField]
    private GameObject newGameButton;
    [SerializeField]
    private GameObject continueButton;
    [SerializeField]
    private BaseInputModule inputModule;
    private IStorage storage;
    protected override void Start()
    {
        base.Start();

        storage = ServiceLocator.Resolve<IStorage>();

        // Both buttons are needed; without them the default selection is left to the base class.
        if (newGameButton != null && continueButton != null)
        {
            this.SelectOnNavigatedTo = this.newGameButton;
            // The save check completes later. Until the callback runs, new game stays the
            // selection.
            storage.HasSave().Done(hasSave =>
            {
                if (hasSave == HasSaveStatus.True)
                {
                    SelectOnNavigatedTo = continueButton;
                }
            });
        }
    }

    private void Update()
    {
        if (SelectOnNavigatedTo == continueButton)
        {
            // Fetched every frame, so continueButton must carry a StandardButton component.
            var button = continueButton.GetComponent<StandardButton>();
            if (!button.interactable)
            {
                SelectOnNavigatedTo = newGameButton;
            }
        }
    }
}
