/*
 * On the first Player trigger contact, adds one to the GameManager's coinAmount, plays a random
 * clip from coinSounds at the coin's position and destroys the coin.
 */
using UnityEngine;

public class CoinPickup : MonoBehaviour
{
    public bool pickedUp;
    public GameManagerScript gm;

    public AudioClip[] coinSounds;

    private void Start() {
        gm = GameObject.Find("GameManager").GetComponent<GameManagerScript>();
    }

    private void OnTriggerEnter2D(Collider2D other) {
        if (other.CompareTag("Player")) {
            // Destroy takes effect at the end of the frame, so pickedUp stops a second contact
            // from counting again.
            if (!pickedUp) {
                pickedUp = true;
                gm.coinAmount++;

                CoinSound();
                Destroy(gameObject);
            }
        }
    }

    private void CoinSound() {
        int randNum = Random.Range(0, coinSounds.Length);
        AudioSource.PlayClipAtPoint(coinSounds[randNum], transform.position, 1);
    }
}
