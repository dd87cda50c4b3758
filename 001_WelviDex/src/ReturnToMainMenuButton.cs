/*
 * Sends the button's click to loading the cleanup level. When a modal box exists, it asks first:
 * the continue choice reselects the button, and the exit choice quits. Quit also stops the
 * assigned group from being interactive and blocking raycasts, so nothing in it can be clicked
 * during the load.
 */
using Interface;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Added to the retunrn to main menu button in gui.
/// </summary>
[RequireComponent(typeof(Button))]
public class ReturnToMainMenuButton : MonoBehaviour
{
    [SerializeField]
    private CanvasGroup group;

    private Button button;

    private ModalBox modal;

    private void Awake()
    {
        button = GetComponent<Button>();
    }

    private void Start()
    {
        modal = ModalBox.Current;

        if (modal != null)
        {
            button.onClick.AddListener(delegate () 
            {
                modal.Show(LocalizationUtility.Translate("MODAL_RETURNTOMAINMENU_LABEL"),
                    LocalizationUtility.Translate("MODAL_CONTINUE"),
                    LocalizationUtility.Translate("MODAL_EXIT"),
                    Return, Quit);
            });
        }
        else
        {
            button.onClick.AddListener(Quit);
        }
    }

    private void Quit()
    {
        Singleton<Teleporter>.Instance.LoadLevel("cleanup", false, 2.25f);
        if (group != null)
        {
            group.interactable = false;
            group.blocksRaycasts = false;
        }
    }

    private void Return()
    {
        // Returns focus to this button so controller navigation continues from it.
        EventSystem.current.SetSelectedGameObject(button.gameObject);
    }
}
