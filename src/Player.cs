/*
 * Copies the GameManager's coin and burger totals into coinCount and burgerCount every frame,
 * skipping the copy when no GameManager was found.
 */
using UnityEngine;

public class Player : MonoBehaviour
{
    public int coinCount;
    public int burgerCount;

    private GameManagerScript gameManager;

    private void Start() {
        gameManager = GameObject.Find("GameManager").GetComponent<GameManagerScript>();
    }

    private void Update() {
        if (gameManager != null) {
            coinCount = gameManager.coinAmount;
            burgerCount = gameManager.burgerAmount;
        }
    }
}
