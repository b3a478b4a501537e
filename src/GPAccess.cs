/// <summary>
/// Holds Google Play Games identifiers as compile-time string constants, so callers refer to each
/// one by name rather than repeating a literal. The achievement_ and leaderboard_ prefixes separate
/// the two kinds: two are leaderboards and the other 21 are achievements. The class is static, so
/// it is never instantiated. Because the members are const, their values are copied into each
/// calling assembly when it is compiled. Changing a value therefore takes effect only after the
/// code that uses it is rebuilt.
/// </summary>
public static class GPAccess {
  public const string achievement_time_to_cook = "<ACHIEVEMENT_ID_TIME_TO_COOK>";
  public const string achievement_motley_crew = "<ACHIEVEMENT_ID_MOTLEY_CREW>";
  public const string achievement_bitter_impact = "<ACHIEVEMENT_ID_BITTER_IMPACT>";
  public const string achievement_master_exploder = "<ACHIEVEMENT_ID_MASTER_EXPLODER>";

  public const string achievement_jon_zzzeena = "<ACHIEVEMENT_ID_JON_ZZZEENA>";  
  public const string leaderboard_stopwatch_distance = "<LEADERBOARD_ID_STOPWATCH_DISTANCE>";
  public const string achievement_king_in_the_ring = "<ACHIEVEMENT_ID_KING_IN_THE_RING>";
  public const string achievement_dev_distance = "<ACHIEVEMENT_ID_DEV_DISTANCE>";
  public const string achievement_time_travel = "<ACHIEVEMENT_ID_TIME_TRAVEL>";
  public const string achievement_power_of_two = "<ACHIEVEMENT_ID_POWER_OF_TWO>"; 
  public const string achievement_the_three_launchadores = "<ACHIEVEMENT_ID_THE_THREE_LAUNCHADORES>";
  public const string achievement_the_chef = "<ACHIEVEMENT_ID_THE_CHEF>";
  public const string achievement_sir_yes_sir = "<ACHIEVEMENT_ID_SIR_YES_SIR>";  
  public const string achievement_the_fast_and_the_curious = "<ACHIEVEMENT_ID_THE_FAST_AND_THE_CURIOUS>";
  public const string achievement_stuffed = "<ACHIEVEMENT_ID_STUFFED>";
  public const string achievement_bombs_away  = "<ACHIEVEMENT_ID_BOMBS_AWAY>";
  public const string leaderboard_best_distances = "<LEADERBOARD_ID_BEST_DISTANCES>";
  public const string achievement_is_this_real_life = "<ACHIEVEMENT_ID_IS_THIS_REAL_LIFE>";
  public const string achievement_buddies_of_mine = "<ACHIEVEMENT_ID_BUDDIES_OF_MINE>";
  public const string achievement_buffed_out = "<ACHIEVEMENT_ID_BUFFED_OUT>";


  public const string achievement_did_you_say_piata = "<ACHIEVEMENT_ID_DID_YOU_SAY_PIATA>";
  public const string achievement_sweet_revenge = "<ACHIEVEMENT_ID_SWEET_REVENGE>";
  public const string achievement_mix_the_flavours = "<ACHIEVEMENT_ID_MIX_THE_FLAVOURS>";

}
