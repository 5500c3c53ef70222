/*
 * Breaks the parent object when this non-kinematic body collides with a tagToHit collider at a
 * contact whose normal has a positive y component. It spawns breakParticles and plays a random
 * breakSounds clip here.
 */
using UnityEngine;

public class DestroyOnHit : MonoBehaviour
{
    public string[] tagToHit;
    public GameObject breakParticles;

    public AudioClip[] breakSounds;
    private int randNum;
    
    private void OnCollisionEnter2D(Collision2D other) 
    {
        foreach (ContactPoint2D point in other.contacts) {
            if (point.normal.y > 0 && !GetComponent<Rigidbody2D>().isKinematic) {
                for (int i = 0; i < tagToHit.Length; i++) {
                    if (other.collider.CompareTag(tagToHit[i])) {

                        Instantiate(breakParticles, transform.position, Quaternion.identity);
                        randNum = Random.Range(0, breakSounds.Length);
                        AudioSource.PlayClipAtPoint(breakSounds[randNum], transform.position, 1);
                        Destroy(transform.parent.gameObject);
                        // Returning after the first match means one collision spawns only one set
                        // of particles and one sound.
                        return;
                    }
                }
            }   
        }
    }
}
