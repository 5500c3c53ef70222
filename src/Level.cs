/*
 * Level data asset that can be created from the editor's Create menu. It holds the level's
 * identity and target stats, all stored as text.
 */
using UnityEngine;

[CreateAssetMenu]
public class Level : ScriptableObject
{
    [Header("Level Info")]
    public string worldNumber;
    public string levelNumber;
    public string levelName;
    public string editorName;
    public string levelID;

    [Header("Level Stats")]
    public string coinCount;
    public string enemyCount;
    public string burgerCount;
    public string averageTime;
}
