/// <summary>
/// A control inside a menu screen that the screen tells when it shows and hides.
/// </summary>
public interface IGUIElement
{
    void OnShow();

    void OnHide();
}
