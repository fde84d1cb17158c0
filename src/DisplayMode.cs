/// <summary>
/// The four mode buttons of OptionsPanel3; Custom when none of the first three is checked.
/// </summary>
public enum DisplayMode
{
    Mode1,
    Mode2,
    Mode3,
    Custom
}
