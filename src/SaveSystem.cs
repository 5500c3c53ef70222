/*
 * Stores and reads one JSON file per level in Application.persistentDataPath, named by level ID
 * plus a .zzz extension. Each file holds a SavedLevelInfo built from the GameManager. Writing
 * replaces any existing file for that ID.
 */
using System.IO;
using UnityEngine;

public static class SaveSystem 
{
    public static void SaveLevelInfo (GameManagerScript gameManager) {
        string path = Application.persistentDataPath + "/" + gameManager.levelID + ".zzz";

        SavedLevelInfo data = new SavedLevelInfo(gameManager);

        File.WriteAllText(path, JsonUtility.ToJson(data));
    }

    public static SavedLevelInfo LoadLevelInfo (string levelID) {
        string path = Application.persistentDataPath + "/" + levelID + ".zzz";
        if (File.Exists(path)) {
            string json = File.ReadAllText(path);

            SavedLevelInfo data = JsonUtility.FromJson<SavedLevelInfo>(json);

            return data;
        } else {
            // Callers get null when the file is missing; CheckForFile can be used first to avoid
            // this error log.
            Debug.LogError("No save file of that level exists.");
            return null;
        }
    }

    public static bool CheckForFile (string levelID) {
        string path = Application.persistentDataPath + "/" + levelID + ".zzz";
        if (File.Exists(path)) {
            return true;
        } else {
            return false;
        }
    }
}
