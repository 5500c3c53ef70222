/*
 * Damages the object named Player with damageAmount and knockbackForce when contact begins and on
 * every physics step while it continues, except while the game is paused.
 */
using UnityEngine;

public class DamagePlayer : MonoBehaviour
{
    public GameObject player;

    public int damageAmount;

    public float knockbackForce;

    private void Start() {
        // Found by name, while the collision checks use the Player tag, so both must refer to the
        // same object.
        player = GameObject.Find("Player").gameObject;
    }

    private void OnCollisionEnter2D(Collision2D other) {
        if (other.collider.CompareTag("Player") && GameManagerScript.gameState != GameState.Paused) {
            player.GetComponent<PlayerHealth>().Damage(damageAmount, knockbackForce);
        }
    }

    private void OnCollisionStay2D(Collision2D other) {
        if (other.collider.CompareTag("Player") && GameManagerScript.gameState != GameState.Paused) {
            player.GetComponent<PlayerHealth>().Damage(damageAmount, knockbackForce);
        }
    }

}
