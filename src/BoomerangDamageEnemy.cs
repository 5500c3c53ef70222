/*
 * Deals damage to Enemy or Breakable objects the trigger overlaps, playing a random clip from
 * hitSounds at this position.
 */
using UnityEngine;

public class BoomerangDamageEnemy : MonoBehaviour
{
    public int damage;

    public AudioClip[] hitSounds;
    private int randNum;

    private void OnTriggerEnter2D(Collider2D other) {
        if (other.CompareTag("Enemy")) {
            // Invulnerable enemies still receive the Damage call; only the hit sound is skipped.
            if (!other.GetComponent<EnemyHealth>().isInvul) {
                randNum = Random.Range(0, hitSounds.Length);
                AudioSource.PlayClipAtPoint(hitSounds[randNum], transform.position, 1);
            }
            
            other.GetComponent<EnemyHealth>().Damage(damage);
        }

        if (other.CompareTag("Breakable")) {
            randNum = Random.Range(0, hitSounds.Length);
            AudioSource.PlayClipAtPoint(hitSounds[randNum], transform.position, 1);
            other.GetComponent<PropHealth>().Damage(damage);
        }
    }
}
