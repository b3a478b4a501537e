using System.Collections.Generic;

/// <summary>
/// Counts the events and stats that missions are made of.
/// </summary>
public static class MissionMaster2 {
    public static Dictionary<string, int> counts = new Dictionary<string, int>();

    public static void Call(string what) {
        Increment(what, 1);
    }

    public static void Increment(string what, int amount) {
        int count;
        counts.TryGetValue(what, out count);
        counts[what] = count + amount;
    }
}
