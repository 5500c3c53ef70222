/*
 * Serializable record of a finished run copied from the GameManager: level name, coin, burger and
 * enemy counts, and the completion time as text. JsonUtility writes its public fields.
 */
using UnityEngine;

[System.Serializable]
public class SavedLevelInfo
{
    public string levelName;
    public int coinCount;
    public int burgerCount;
    public int enemyCount;
    public string timeCompleted;

    public SavedLevelInfo(GameManagerScript gameManagerScript) {
        levelName = gameManagerScript.currentLevelName;
        coinCount = gameManagerScript.coinAmount;
        burgerCount = gameManagerScript.burgerAmount;
        enemyCount = gameManagerScript.enemyAmount;
        timeCompleted = gameManagerScript.timeAmount;
    }
}
