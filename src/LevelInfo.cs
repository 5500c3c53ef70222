using UnityEngine;

/// <summary>
/// Sits on the scene object "LevelInfo" and gives the level asset's name, ID and the targets that the
/// results screen compares with.
/// </summary>
public class LevelInfo : MonoBehaviour
{
    public Level level;

    public string levelName => level.levelName;
    public string levelID => level.levelID;
    public string coinCount => level.coinCount;
    public string burgerCount => level.burgerCount;
    public string enemyCount => level.enemyCount;
    public string timeAmount => level.averageTime;
}
