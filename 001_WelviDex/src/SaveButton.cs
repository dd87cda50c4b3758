/*
 * Refreshes the button's interactable state from PersistenceUtils.CanCurrentlySave each time the
 * container screen raises OnShow; between shows the state is not updated. The handler is attached
 * in Awake and detached in OnDestroy.
 */
using Interface;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class SaveButton : MonoBehaviour
{
    [SerializeField]
    private MenuScreen containerScreen;

    private Button button;

    private void Awake()
    {
        button = GetComponent<Button>();

        if (containerScreen != null)
        {
            containerScreen.OnShow += OnContainerScreenShow;
        }
    }

    private void OnDestroy()
    {
        if (containerScreen != null)
        {
            containerScreen.OnShow -= OnContainerScreenShow;
        }
    }

    private void OnContainerScreenShow()
    {
        button.interactable = PersistenceUtils.CanCurrentlySave();
    }
}
