/*
 * Picks the first screen on load. After the level named "splashScreen" it opens the start screen,
 * and after any other level the main menu, both moving up.
 */
using UnityEngine;
using Interface;

public class MainMenuPanelPresenter : MonoBehaviour {

    [SerializeField]
    private MenuScreen startScreen;
    [SerializeField]
    private MenuScreen mainMenuScreen;

	private void Start () {
        switch (Teleporter.LastLevel)
        {
            case "splashScreen":
                startScreen.NavigateTo(ScreenStack.Direction.Up);
                break;
            default:
                mainMenuScreen.NavigateTo(ScreenStack.Direction.Up);
                break;
        }
    }
}
