/// <summary>
/// When a puppet's update or wait runs: every frame, every fixed step, or counted in the puppet's
/// time-scaled ticks.
/// </summary>
public enum UpdatePhase {
  Update,
  FIXED_UPDATE,
  TimeScalable
}
