/// <summary>
/// A popup that can be hidden, with an optional callback that defaults to null.
/// </summary>
public interface IPopup
{
    void Hide(System.Action didHideCallback = null);
}
