/*
 * Drives a nested menu made of child SubMenuBrain panels: the first child found is the root and
 * the last is the confirmation box. Setting CURRENTSUBMENU shows that panel and either hides the
 * others or marks them as sitting behind it. A cancel press from the InControl input module walks
 * back up the parent chain, and at the root it can resume the paused game. SaveGameSettings lets
 * each panel push its values and then persists them through GameSettingsActions.
 */
using System.Collections.Generic;

using InControl;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class MainMenuBrain : MonoBehaviour
{
    /// <summary>
    /// Last instance to run Awake, reachable from anywhere without a scene lookup.
    /// </summary>
    public static MainMenuBrain stat_inst;

    [Header("Controllers: ")]
    public bool hideOnBack;
    /// <summary>
    /// One-shot flag: the first confirmed back press detours to the confirmation box and clears it,
    /// so later back presses go straight to the parent.
    /// </summary>
    public bool pleaseconfirm;

    List<SubMenuBrain> submenus;
    public SubMenuBrain currentsubmenu;

    SubMenuBrain confirmbox;

    [Header("Colors: ")]
    public Color clr_normalcolor = Color.red;
    public Color clr_highlighted = Color.green;
    public Color clr_pressed = Color.blue;
    public Color clr_disabled = Color.white;

    /// <summary>
    /// Lazily collects the SubMenuBrain components under this object in hierarchy order and caches
    /// them; an empty cache is rebuilt on the next read.
    /// </summary>
    public List<SubMenuBrain> SUBMENUS
    {
        get
        {
            if (submenus == null || submenus.Count == 0)
            {
                submenus = new List<SubMenuBrain>();
                SubMenuBrain[] everysubmenu = gameObject.GetComponentsInChildren<SubMenuBrain>();
                foreach (SubMenuBrain s in everysubmenu)
                {
                    submenus.Add(s);
                }
            }
            return submenus;
        }
    }

    public SubMenuBrain CURRENTSUBMENU
    {
        get { return currentsubmenu; }
        // Assigning a panel immediately refreshes what is visible, so plain assignment is how
        // navigation happens.
        set
        {
            currentsubmenu = value;
            ShowMenu();
        }
    }

    /// <summary>
    /// True while any panel is showing; Update uses it so cancel presses are ignored when the menu
    /// is closed.
    /// </summary>
    public bool MENUISSHOWING
    {
        get
        {
            foreach (SubMenuBrain s in SUBMENUS)
            {
                if (s.SHOWING) { return true; }
            }
            return false;
        }
    }

    void Awake()
    {
        stat_inst = this;
        // Relies on child order: index 0 becomes the root and the last index the confirmation box,
        // so the confirmation panel must be the last SubMenuBrain in the hierarchy.
        CURRENTSUBMENU = SUBMENUS[0];
        confirmbox = SUBMENUS[SUBMENUS.Count - 1];
    }

    void Update()
    {
        InControlInputModule inModule = EventSystem.current.currentInputModule as InControlInputModule;
        if (inModule != null && inModule.CancelWasPressed && MENUISSHOWING)
        {
            GoBack(pleaseconfirm);
        }
    }

    public void ShowMenu()
    {
        foreach (SubMenuBrain s in SUBMENUS)
        {
            if (s != CURRENTSUBMENU)
            {
                // The incoming panel decides the layout: when hidePreviousSubmenu is set the
                // others are hidden, otherwise they stay visible but flagged BEHIND.
                if (CURRENTSUBMENU.hidePreviousSubmenu)
                {
                    s.SHOWING = false;
                }
                else
                {
                    s.BEHIND = true;
                }
            }
        }
        CURRENTSUBMENU.SHOWING = true;
    }

    public void HideAll() {
        // Resets navigation to the root first, which shows it; the loop then hides every panel,
        // including the root.
        CURRENTSUBMENU = SUBMENUS[0];
        foreach (SubMenuBrain s in SUBMENUS)
        {
            s.SHOWING = false;
            s.CalcFadeDirection();
        }
    }

    public void GoBack(bool needsconfirm = false)
    {
        if (CURRENTSUBMENU.parent != null)
        {
            // Both the caller's request and the pleaseconfirm flag must be set; the confirmation
            // box is shown once and the flag is cleared.
            if (needsconfirm && pleaseconfirm)
            {
                CURRENTSUBMENU = confirmbox;
                pleaseconfirm = false;
            }
            else
            {
                CURRENTSUBMENU = CURRENTSUBMENU.parent;
            }
        }
        else if (hideOnBack)
        {
            // At a panel with no parent, back closes the menu only when hideOnBack is set, by
            // resuming whatever PauseHandler paused.
            Singleton<PauseHandler>.Instance.ResumeCurrent();
        }
    }

    public void SaveGameSettings()
    {
        foreach (SubMenuBrain sm in SUBMENUS)
        {
            // Each panel writes its controls into the settings before the single save below.
            sm.UpdateGameSettings();
        }

        GameSettingsActions johnson = GetComponent<GameSettingsActions>();
        johnson.Save();
    }
}
