/// <summary>
/// Pinatas waiting to be opened: nP regular and nSP super ones; sp makes the next one super.
/// </summary>
public class KongStats {
    public int nP;
    public int nSP;
    public bool sp;
}
