/// <summary>
/// Two places to be: Underground or Aboveground.
/// </summary>
public enum State
{
    Underground,
    Aboveground
}
