using System.Collections.Generic;

/// <summary>
/// The real-time clock's saved timestamps (seconds since the DateTime epoch) and countdowns
/// (seconds).
/// </summary>
public class Times {
    public double now;
    public double lastPinataTick;
    public bool pinataReady;
    public double lastDoubleMoneyUpdate;
    public double lastNextSaleUpdate;
    public double lastSaleFinishUpdate;
    public double lastTotalTimeUpdate;
    public float nextSale;
    public float saleFinish;
    public float adBias;
    public float doubleMoneyTimeLeft;
    public List<string> flashSold = new List<string>();
}
