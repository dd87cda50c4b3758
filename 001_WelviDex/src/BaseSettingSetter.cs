/*
 * Base component for a settings control bound to one section and key in the game setting storage.
 * The storage is resolved from ServiceLocator on first use and cached. Start finds the enclosing
 * MenuScreen and subscribes UpdateValue to the storage's reset-to-default event and to the menu's
 * OnShow, so derived setters reload whenever either fires. OnDestroy removes both subscriptions.
 */
using WelviDex.SettingStorage;
using MenuScreen = Interface.MenuScreen;
using UnityEngine;

public abstract class BaseSettingSetter : MonoBehaviour, IGUIElement
{
    [Header("Gamesettings")]
    public GameSettingSection section;
    public GameSettingKey key;
    
    private MenuScreen parent;
    private IGameSettingStorage settingStorage;

    public MenuScreen Parent
    {
        get { return parent; }
    }

    protected IGameSettingStorage GameSettingService
    {
        // If Resolve returns null, nothing is cached and the next access tries again.
        get { return settingStorage ?? (settingStorage = ServiceLocator.Resolve<IGameSettingStorage>()); }
    }

    protected virtual void Awake()
    {
    }

    protected virtual void Start()
    {
        // Requires a MenuScreen among the ancestors, because the next lines subscribe to it
        // without a null check.
        parent = GetComponentInParent<MenuScreen>();
        GameSettingService.OnStorageSetToDefault += UpdateValue;
        parent.OnShow += UpdateValue;
    }

    protected virtual void OnDestroy()
    {
        // Going through the property means the service may first be resolved here if nothing
        // touched it earlier.
        if (GameSettingService != null)
        {
            GameSettingService.OnStorageSetToDefault -= UpdateValue;
        }

        if (parent != null)
        {
            parent.OnShow -= UpdateValue;
        }
    }

    public virtual void UpdateValue()
    {
    }

    public virtual void OnShow()
    {
    }

    public virtual void OnHide()
    {
    }
}
