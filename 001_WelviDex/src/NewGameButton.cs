/*
 * Starts a new game from a button click after asking storage whether a save exists. The click
 * shows a loading icon and plays an optional sound. When the HasSave promise resolves, the icon is
 * hidden and the code branches. If a save exists, a confirmation dialog's Yes deletes it and
 * starts. If there is no save, the game starts at once. If the status is unknown, Yes starts
 * without deleting. Choosing No in either dialog re-enables interaction on the main menu's
 * CanvasGroup.
 */
using System;
using DarkTonic.MasterAudio;
using WelviDex.Promises;
using WelviDex.Storage;
using WelviDex.Users;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[RequireComponent(typeof (Button))]
public class NewGameButton : MonoBehaviour
{
    /// <summary>
    /// The audio group for the click sound effect.
    /// </summary>
    [SerializeField]
    private string clickAudioGroup;

    [SerializeField]
    private ModalBox modalBox;

    [SerializeField]
    private MainMenuScreen mainMenuScreen;

    [SerializeField]
    private LoadingIcon loadingIcon;

    private Button button;

    private IStorage storage;

    #region Lifecycle Methods

    private void Awake()
    {
        button = GetComponent<Button>();
        button.onClick.AddListener(OnClick);

        // Resolved in Awake, so IStorage must already be registered with the ServiceLocator when
        // this button wakes.
        storage = ServiceLocator.Resolve<IStorage>();
    }
    #endregion

    private void OnClick()
    {
        loadingIcon.Show();

        if (!string.IsNullOrEmpty(clickAudioGroup))
        {
            MasterAudio.PlaySoundAndForget(clickAudioGroup);
        }
        
        IPromise<HasSaveStatus> hasSavePromise = storage.HasSave();

        // The loading icon stays visible until the promise resolves; the branch below runs inside
        // that callback.
        hasSavePromise.Done(delegate(HasSaveStatus hasSave)
        {
            loadingIcon.Hide();
            
            string overrideLabel;
            string yes = LocalizationUtility.Translate("MODAL_YES");
            string no = LocalizationUtility.Translate("MODAL_NO");

            switch (hasSave)
            {
                case HasSaveStatus.True:

                    overrideLabel = LocalizationUtility.Translate("MODAL_STARTING_NEW_GAME_OVERRIDE_LABEL");

                    modalBox.Show(overrideLabel, yes, no, OnOverride, OnReturn);
                    break;
                case HasSaveStatus.False:
                    IUserHandle userHandle = ServiceLocator.Resolve<IUserHandle>();

                    Game.StartNewGame();
                    break;
                // The save state could not be determined, so Yes starts a new game without
                // deleting anything.
                case HasSaveStatus.Unknown:
                    overrideLabel = LocalizationUtility.Translate("MODAL_UNAVAILABLE_CLOUD_SERVICE_LABEL");

                    modalBox.Show(overrideLabel, yes, no, Game.StartNewGame, OnReturn);
                    break;
                default:
                    // Any value outside the three known statuses throws inside the promise
                    // callback.
                    throw new ArgumentOutOfRangeException("hasSave", hasSave, null);
            }
        });
    }

    private void OnOverride()
    {
        // The existing save is deleted before the new game starts.
        storage.Delete();
        Game.StartNewGame();
    }

    private void OnReturn()
    {
        // Only restores interaction on the main menu; the modal box hides itself and reattaches
        // input in its Process method.
        mainMenuScreen.CanvasGroup.interactable = true;
    }
}
