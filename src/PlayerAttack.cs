/*
 * A short-lived attack hitbox that destroys itself after lifeTime seconds. It damages anything
 * tagged Enemy or Breakable that enters its trigger.
 */
using System.Collections;
using UnityEngine;

public class PlayerAttack : MonoBehaviour
{
	public float lifeTime;
	public int damage;

	private void Start()
	{
		StartCoroutine("KillSelf");
	}

	private void OnTriggerEnter2D(Collider2D other)
	{
		if (other.CompareTag("Enemy"))
		{
			// Objects tagged Enemy must carry EnemyHealth, which ignores the hit during its own
			// invulnerability window.
			other.GetComponent<EnemyHealth>().Damage(damage);
		}
		if (other.CompareTag("Breakable"))
		{
			// Objects tagged Breakable must carry PropHealth.
			other.GetComponent<PropHealth>().Damage(damage);
		}
	}

	private IEnumerator KillSelf()
	{
		yield return new WaitForSeconds(lifeTime);
		Destroy(gameObject);
	}
}
