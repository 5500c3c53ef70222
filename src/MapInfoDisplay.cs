/*
 * Shows the selected map level's world and level text, refreshing both labels each frame from
 * savedLevel. AssignInfo and RemoveInfo set or clear that level and pass the change on to
 * LevelManager.
 */
using UnityEngine;
using TMPro;

public class MapInfoDisplay : MonoBehaviour
{
    public Level savedLevel;
    public TextMeshProUGUI worldTMP;
    public TextMeshProUGUI levelTMP;

    public LevelManager levelManager;

    private void Start() {
        if (worldTMP == null) {
            Debug.LogError("MISSING WORLD TEXT MESH PRO");
        }

        if (levelTMP == null) {
            Debug.LogError("MISSING LEVEL TEXT MESH PRO");
        }

        if (savedLevel == null) {
            RemoveInfo();
        }
    }

    private void Update()
    {
        if (savedLevel != null) {
            worldTMP.text = "~World " + savedLevel.worldNumber + "~";
            levelTMP.text = "~Level " + savedLevel.levelNumber + ": " + savedLevel.levelName + "~";
        }
    }

    public void AssignInfo(Level level) {
        savedLevel = level;
        levelManager.CheckLevel(level);
    }

    public void RemoveInfo() {
        savedLevel = null;
        // Only the level label is reset; worldTMP keeps its last text.
        levelTMP.text = "---";
        levelManager.RemoveLevelInfo();
    }
}
