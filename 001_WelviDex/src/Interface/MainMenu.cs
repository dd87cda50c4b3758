/*
 * Switches between a list of menu screens so that at most the requested screen is shown. Start
 * hides every screen and then opens ShowOnStart if one is set. Each frame, a cancel press on the
 * InControl input module reopens NavigateToOnBack when that screen is hidden. It also selects that
 * screen's SelectedObjectWhenHidden.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using InControl;

namespace Interface
{
    public class MainMenu : MonoBehaviour
    {

        public MenuScreen ShowOnStart;
        public MenuScreen NavigateToOnBack;
        public List<MenuScreen> screens = new List<MenuScreen>();

        void Start()
        {
            HideAll();

            if (ShowOnStart != null)
            {
                NavigateTo(ShowOnStart);
            }
        }

        public virtual void Update()
        { 
            // The cast gives null when the current module is not an InControlInputModule, and the
            // next check then skips the back handling.
            var activeInputModule = EventSystem.current.currentInputModule as InControlInputModule;

            if (activeInputModule && activeInputModule.CancelWasPressed)
            {
                if (NavigateToOnBack != null && NavigateToOnBack.IsHidden)
                {
                    this.NavigateTo(NavigateToOnBack, true);
                    EventSystem.current.SetSelectedGameObject(NavigateToOnBack.SelectedObjectWhenHidden);
                }
            }
        }

        public void NavigateTo(MenuScreen screen)
        {
            NavigateTo(screen, false);
        }

        public void NavigateTo(MenuScreen screen, bool autoHide)
        {
            // Screens are matched by reference. If the screen is not in the list, the showing
            // screens are hidden and none is shown.
            for (int i = 0; i < screens.Count; i++)
            {
                if (screens[i] == screen)
                {
                    screens[i].Show();
                }
                else if (screens[i].IsShowing)
                {
                    screens[i].Hide();
                }
            }
        }

        public void HideAll()
        {
            for (int i = 0; i < screens.Count; i++)
            {
                screens[i].Hide();
            }
        }


    }
}
