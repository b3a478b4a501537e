/// <summary>
/// A puppet's own time: timeScale is what its updates and time-scaled waits use, worked out from
/// localTimeScale by update2TimeScale2.
/// </summary>
public class PuppetTime {
    public float timeScale = 1;
    public float localTimeScale = 1;

    public void update2TimeScale2() {
        timeScale = localTimeScale;
    }

    /// <summary>
    /// Ends any slowed or sped-up time: back to normal speed.
    /// </summary>
    public void FinishTimeScale() {
        localTimeScale = 1;
        update2TimeScale2();
    }
}
