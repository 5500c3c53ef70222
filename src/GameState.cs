/// <summary>
/// Two game states: Active or Paused.
/// </summary>
public enum GameState
{
    Active,
    Paused
}
