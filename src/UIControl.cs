/// <summary>
/// Whether the player's touches reach the interface.
/// </summary>
public static class UIControl {
    public static bool canControl = true;
}
