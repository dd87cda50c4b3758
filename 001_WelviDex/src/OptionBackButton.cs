/*
 * Wires a button's click either to saving settings or to switching menu screens. If a modal box
 * exists at Start, a click only saves through the setting storage when the parent screen is dirty.
 * Otherwise, a click hides the parent and then shows the target, or re-activates it if it is
 * already visible. The storage is resolved in Awake, so it is ready before Start adds the
 * listener.
 */
using Interface;
using UnityEngine;
using UnityEngine.UI;

public class OptionBackButton : MonoBehaviour
{
    [SerializeField]
    private MenuScreen parent;

    [SerializeField]
    private MenuScreen to;

    private Button button;

    private ModalBox modal;

    private WelviDex.SettingStorage.IGameSettingStorage settingStorage;

    public Button Button
    {
        get
        {
            if (button == null)
            {
                button = GetComponent<Button>();
            }

            return button;
        }
    }

    private void Awake()
    {
        settingStorage = ServiceLocator.Resolve<WelviDex.SettingStorage.IGameSettingStorage>();
    }

    private void Start()
    {
        modal = ModalBox.Current;
        if (modal != null)
        {
            Button.onClick.AddListener(delegate () 
            {
                if (parent.IsDirty)
                {
                    settingStorage.Save();
                }
            });
        }
        else
        {
            Button.onClick.AddListener(Hide);
        }
    }

    private void Hide()
    {
        if (parent != null)
        {
            parent.Hide();
        }

        if (to != null)
        {
            if (to.IsHidden)
            {
                to.Show();
            }
            else
            {
                to.Activate();
            }
        }
    }
}
