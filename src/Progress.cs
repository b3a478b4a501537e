using System.Collections.Generic;

/// <summary>
/// What the player has: money, shards, consumables, unlocks, records and the flash sale in progress.
/// </summary>
public class Progress {
    public float money;
    public int chestLevel;
    public int candiesTotal;
    public int shards;
    public bool firstLaunch;
    public int chiliBomb;
    public int fuelFajita;
    public int paparazziPepper;
    public int willDoubleMoney;
    public bool flashUnlocked;
    public bool wasInSale;
    public string currentSale;
    public bool isBarrelUnlocked;
    public bool timeAttackOpen;
    public float bestDistance;
    public float bestDistanceRift;
    public float bestDistanceTA;
    public List<string> stars = new List<string>();
    public List<string> bought = new List<string>();
    public Dictionary<string, float> discounts = new Dictionary<string, float>();
}
