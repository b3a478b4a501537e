/// <summary>
/// Strengths of the boosts the specials give, and the cash a diamond coin pays.
/// </summary>
public static class GummyStats {
    public static float pogoVertical = 40;
    public static float pogoHorizontal = 20;
    public static float fireworkVertical = 20;
    public static float moleCash = 10;
}
