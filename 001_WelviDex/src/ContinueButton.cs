/*
 * Turns the Continue button on only when storage reports an existing save, and starts the saved
 * game when it is clicked. Awake subscribes to user switches and storage events, and OnDestroy
 * removes those handlers. Start disables the button and asks storage whether a save exists, and
 * the same query runs again when storage is created or the user changes. A click locks the main
 * canvas group until ContinueGame fails, and the failure message is shown in a modal box.
 */
using UnityEngine;
using UnityEngine.UI;
using WelviDex.Storage;
using System;
using WelviDex.Users;
using DarkTonic.MasterAudio;

[RequireComponent(typeof(Button))]
public class ContinueButton : MonoBehaviour
{
    #region Fields

    /// <summary>
    /// Optional MasterAudio group played on click; leave it empty for no sound.
    /// </summary>
    [SerializeField]
    private string clickAudioGroup;

    [SerializeField]
    private CanvasGroup mainCanvasGroup;

    [SerializeField]
    private LoadingIcon loadingIcon;

    [SerializeField]
    private ModalBox modalBox;

    Button button;
    IStorage storageService;

    bool storageAvailable;

    #endregion

    #region MonoBehaviour

    void Awake ()
    {
        storageService = ServiceLocator.Resolve<IStorage>();
        UserServiceEvents.OnUserSwitched += OnUserSwitched;
        storageService.OnStorageCreated += OnStorageCreated;
        storageService.OnStorageUnavailable += OnStorageUnavailable;
    }

    void OnDestroy ()
    {
        UserServiceEvents.OnUserSwitched -= OnUserSwitched;
        storageService.OnStorageCreated -= OnStorageCreated;
        storageService.OnStorageUnavailable -= OnStorageUnavailable;
    }

    void OnStorageUnavailable()
    {
        button.interactable = false;
    }

    void OnStorageCreated()
    {
        UpdateInteractableState();
    }

    /// <summary>
    /// The button is locked first, so it stays unusable while the save check for the new user is
    /// pending.
    /// </summary>
    void OnUserSwitched(object sender, UserSwitchedargs e)
    {
        button.interactable = false;
        UpdateInteractableState();
    }

    /// <summary>
    /// The loading icon stays up while the answer is Unknown, because each Unknown result starts
    /// the query again straight away. A True or False answer hides the icon, and only True makes
    /// the button usable.
    /// </summary>
    void UpdateInteractableState ()
    {
        loadingIcon.Show();

        storageService.HasSave().Done(hasSave =>
            {
                if (hasSave == HasSaveStatus.Unknown)
                {
                    UpdateInteractableState();
                }

                else
                {
                    loadingIcon.Hide();
                }

                button.interactable = hasSave == HasSaveStatus.True;
            });
    }

    void Start ()
    {
        button = GetComponent<Button>();
        button.interactable = false;

        UpdateInteractableState();
        
        button.onClick.AddListener(OnClick);
    }

    void OnClick ()
    {
        if (!string.IsNullOrEmpty(clickAudioGroup))
        {
            MasterAudio.PlaySoundAndForget(clickAudioGroup);
        }

        // Blocks the rest of the menu so a second click cannot start another continue; only the
        // failure path turns it back on.
        mainCanvasGroup.interactable = false;
        Game.ContinueGame().Catch(OnFailed);
    }

    void OnFailed(Exception exception)
    {
        mainCanvasGroup.interactable = true;

        if (modalBox != null)
        {
            // The OK button does nothing beyond closing the box, because the canvas was already
            // re-enabled above.
            modalBox.Show(
                exception.Message, 
                LocalizationUtility.Translate("MODAL_OK"), 
                () => { });
        }
    }

    #endregion
}
