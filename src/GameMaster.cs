using System.Collections.Generic;

/// <summary>
/// The game's session: whether a run is on (from "newGameplaySession" to "beginDebrief"), what the
/// player did in it, and the puppet that runs in every game state.
/// </summary>
public static class GameMaster {
    public class PlayerStats {
        public List<SpecialEvent> specialEvents = new List<SpecialEvent>();
    }

    public static bool ingame;
    public static PlayerStats playerStats = new PlayerStats();

    public static Caller caller { get { return PuppetMaster.caller; } }
    public static Puppet allPlaysPuppet { get { return PuppetMaster.GetStaticPuppet(GameState.ALL); } }

    public static void Initialize() {
        ingame = false;
        playerStats = new PlayerStats();
        PuppetMaster.gameState = GameState.PLAY_STATE;
        caller.Listen("newGameplaySession", BeginSession);
        caller.Listen("beginDebrief", EndSession);
    }

    /// <summary>
    /// A run begins: the double money queued by pinatas is applied.
    /// </summary>
    static void BeginSession() {
        ingame = true;
        Loto.BeginTwiceMoneyForRealReal();
    }

    static void EndSession() {
        ingame = false;
    }
}
