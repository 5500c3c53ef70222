using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Once ExitDoor activates it, Fire saves the run and loads sceneToLoad.
/// </summary>
public class LevelEndController : MonoBehaviour
{
    public bool isActive;
    public string sceneToLoad;

    private void Update()
    {
        if (isActive && Input.GetButtonDown("Fire")) {
            isActive = false;
            SaveSystem.SaveLevelInfo(GameObject.Find("GameManager").GetComponent<GameManagerScript>());
            SceneManager.LoadScene(sceneToLoad);
        }
    }
}
