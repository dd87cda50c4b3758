/*
 * Drives the MainMenuBrain on the same object from pause events. A system pause shows the menu, an
 * in-game pause selects the map submenu, and a resume from either hides everything.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PauseMenuBrain : MonoBehaviour
{

    private MainMenuBrain menu;

    private IPausable pausable;


    void Start()
    {
        menu = GetComponent<MainMenuBrain>();

        if (PauseHandler.Instance.GetPausable(PauseHandler.PauseType.System, out pausable))
        {
            pausable.OnBeforePause += OnPause;
            pausable.OnAfterResume += OnResume;
        }

        if (PauseHandler.Instance.GetPausable(PauseHandler.PauseType.Ingame, out pausable))
        {
            pausable.OnBeforePause += ShowMap;
            pausable.OnAfterResume += OnResume;
        }

        menu.HideAll();
    }

    public void ShowMap()
    {
        // Picks the second-to-last submenu in the list, so the list needs at least two entries.
        menu.CURRENTSUBMENU = menu.SUBMENUS[menu.SUBMENUS.Count - 2];
    }

    private void OnPause()
    {
        menu.ShowMenu();
    }

    private void OnResume()
    {
        menu.HideAll();
    }
}
