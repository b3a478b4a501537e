/// <summary>
/// The state the game is in; a puppet only runs while the game is in its state. ALL and Undefined
/// puppets run in every state. Play and Stop are the same states as PLAY_STATE and FROZEN.
/// </summary>
public enum GameState {
  Undefined,
  PLAY_STATE,
  FROZEN,
  ALL,
  Play = PLAY_STATE,
  Stop = FROZEN
}
