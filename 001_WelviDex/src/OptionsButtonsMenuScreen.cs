using Interface;


/// <summary>
/// Handles navigation between the screens within the Option menu. For example, navigating from the "Graphics" to "Main Options".
/// </summary>
public class OptionsButtonsMenuScreen : MenuScreen
{
    public override void Activate()
    {
        base.Activate();
        // Keeps input on the screen that is active, so buttons on an inactive options screen can't
        // be clicked through.
        CanvasGroup.interactable = true;
        CanvasGroup.blocksRaycasts = true;
    }

    public override void Inactivate()
    {
        base.Inactivate();
        CanvasGroup.interactable = false;
        CanvasGroup.blocksRaycasts = false;
    }

    public override void NavigateFrom(ScreenStack.Direction direction)
    {
        base.NavigateFrom(direction);

        if (direction == ScreenStack.Direction.Down)
        {
            // If we're navigating down, we're going from main options, down to the specific, so we don't
            // want to select anything in the main options as we're going back up.
            selectedWhenNavigatedFrom = null;
        }
    }

    public override void Show()
    {
        // Settings are loaded before the screen shows so its controls show the stored values.
        SettingStorage.Load();
        base.Show();
    }
}
