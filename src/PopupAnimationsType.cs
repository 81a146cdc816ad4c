/// <summary>
/// Six popup animation kinds; NONE is 0, so it is the default.
/// </summary>
public enum PopupAnimationsType
{
    NONE,
    SCALE,
    SCALE_VERTICAL,
    SCALE_HORIZONTAL,
    FADE,
    MOVE_FROM_TOP
}
