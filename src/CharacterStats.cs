/// <summary>
/// The hero's upgradable stats.
/// </summary>
public static class CharacterStats {
    /// <summary>
    /// Minutes of double money one doubler gives.
    /// </summary>
    public static float cashDoublerTime = 15;
}
