/// <summary>
/// A part of a menu screen told when its screen shows or hides (see Interface.MenuScreen).
/// </summary>
public interface IGUIElement
{
    void OnShow();

    void OnHide();
}
