/*
 * Turns a projectile into break particles and removes it on its first collision.
 */
using UnityEngine;

public class EnemyProjectile : MonoBehaviour
{
	public bool hit;
	public GameObject breakParticles;

	private void OnCollisionEnter2D(Collision2D other)
	{
		// Destroy takes effect only at the end of the frame, so this flag stops a second collision
		// in the same frame from spawning particles again.
		if (!hit)
		{
			Break();
		}
	}

	private void Break()
	{
		hit = true;
		Instantiate(breakParticles, transform.position, Quaternion.identity);
		Destroy(gameObject);
	}
}
