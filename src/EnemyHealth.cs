/*
 * Tracks an enemy's health and handles hits: it shows a damage popup, flashes the sprite and gives
 * a short invulnerability window. When health runs out it counts the kill on the GameManager,
 * scatters coins, and plays a death sound and particles before destroying the enemy or its parent.
 * Start must find an object named GameManager.
 */
using System.Collections;
using UnityEngine;

public class EnemyHealth : MonoBehaviour
{
	public int currentHealth;
	public int maxHealth;
	public bool isAlive = true;
	public bool isInvul;
	public float invulTime;
	public float flashTime;
	public bool killParentInstead;
	public SpriteRenderer spriteRend;
	public Color defaultColor;
	public Color colorToFlash;
	public GameObject hitParticles;
	public GameObject deathParticles;
	public AudioClip[] deathSounds;
	public bool dropsCoins;
	public GameObject coinObject;
	[Range(0f, 10f)]
	public int minCoins;
	[Range(1f, 10f)]
	public int maxCoins;
	private int randNum;
	public GameObject dmgCanvas;
	private GameManagerScript gameManager;

	private void Start()
	{
		// The scene must contain an object named GameManager, or the lookup throws.
		gameManager = GameObject.Find("GameManager").GetComponent<GameManagerScript>();
		currentHealth = maxHealth;
		if (spriteRend == null)
		{
			spriteRend = transform.Find("Sprite").GetComponent<SpriteRenderer>();
		}
	}

	private void Update()
	{
		// Clamping each frame caps any overheal from Heal at maxHealth, one frame later.
		currentHealth = Mathf.Clamp(currentHealth, 0, maxHealth);
	}

	public void Heal(int amount)
	{
		currentHealth += amount;
	}

	/// <summary>
	/// Ignored while invulnerable or already dead. A hit that leaves zero or less health kills: at
	/// 3 health, 3 damage gives 0, which is not above 0, so Death runs.
	/// </summary>
	public void Damage(int amount)
	{
		if (!isInvul && isAlive)
		{
			Instantiate(dmgCanvas, transform.position, Quaternion.identity).GetComponent<DamageCanvas>().PopulateCanvas(amount);
			if (currentHealth - amount > 0)
			{
				currentHealth -= amount;
				// Each surviving hit starts a new invulnerability window of invulTime seconds.
				StartCoroutine("Invulnerable");
				StartCoroutine("Flash");
				if (hitParticles != null)
				{
					Instantiate(hitParticles, transform.position, Quaternion.identity);
				}
			}
			else
			{
				Death();
			}
		}
	}

	private void Death()
	{
		isAlive = false;
		gameManager.enemyAmount++;
		if (dropsCoins)
		{
			// The integer overload of Random.Range excludes the maximum, so min 2 and max 5 drops
			// 2 to 4 coins.
			int coinsToDrop = Random.Range(minCoins, maxCoins);
			for (int i = 0; i < coinsToDrop; i++)
			{
				GameObject coin = Instantiate(coinObject, transform.position, Quaternion.identity);
				float x = Random.Range(-0.5f, 0.5f);
				float y = Random.Range(0.5f, 1f);
				// Each coin gets a small random upward push, x in -0.5 to 0.5 and y in 0.5 to 1,
				// and is then switched to dynamic physics.
				coin.GetComponent<Rigidbody2D>().velocity = new Vector2(x, y);
				coin.GetComponent<Rigidbody2D>().isKinematic = false;
			}
		}
		// deathSounds must not be empty, because the index comes from a range of 0 to Length.
		randNum = Random.Range(0, deathSounds.Length);
		AudioSource.PlayClipAtPoint(deathSounds[randNum], transform.position, 1f);
		Instantiate(deathParticles, transform.position, Quaternion.identity);
		if (killParentInstead)
		{
			Destroy(transform.parent.gameObject);
		}
		else
		{
			Destroy(gameObject);
		}
	}

	private IEnumerator Flash()
	{
		spriteRend.color = colorToFlash;
		yield return new WaitForSeconds(flashTime);
		spriteRend.color = defaultColor;
	}

	private IEnumerator Invulnerable()
	{
		isInvul = true;
		yield return new WaitForSeconds(invulTime);
		isInvul = false;
	}
}
