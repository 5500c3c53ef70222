/*
 * Fills the four level-details texts for a Level. If SaveSystem has no file under its levelID, all
 * four show "---". Otherwise each text is the divider, the saved value, a slash and the level's
 * target. For example, 2 saved coins against a target of "3" reads ":2/3". In the time line every
 * dot is turned into a colon.
 */
using TMPro;
using UnityEngine;

/// <summary>
/// The map's level-details panel: a level's saved results against its targets, or "---" with no save.
/// </summary>
public class LevelManager : MonoBehaviour
{
    public string divider = ":";
    public TextMeshProUGUI coinText;
    public TextMeshProUGUI burgerText;
    public TextMeshProUGUI enemyText;
    public TextMeshProUGUI timeText;

    public void CheckLevel(Level level) {
        if (!SaveSystem.CheckForFile(level.levelID)) {
            RemoveLevelInfo();
            return;
        }
        SavedLevelInfo info = SaveSystem.LoadLevelInfo(level.levelID);
        coinText.text = divider + info.coinCount + "/" + level.coinCount;
        burgerText.text = divider + info.burgerCount + "/" + level.burgerCount;
        enemyText.text = divider + info.enemyCount + "/" + level.enemyCount;
        timeText.text = (divider + info.timeCompleted + "/" + level.averageTime).Replace(".", ":");
    }

    public void RemoveLevelInfo() {
        coinText.text = "---";
        burgerText.text = "---";
        enemyText.text = "---";
        timeText.text = "---";
    }
}
