/*
 * Tracks hit points for a breakable object. Damage spawns hit particles, subtracts the amount and
 * flashes the sprite; Update then sees health at zero or below, optionally scatters coins with
 * random upward velocities, and destroys the object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PropHealth : MonoBehaviour
{
    public GameObject hitParticles;
    public int health;
    public int maxHealth;
    SpriteRenderer spriteRend;

    public Color defaultColor;
    public Color colorToFlash;
    public float flashTime;

    public bool dropsCoins;
    [Range(0, 10)]
    public int minCoins;
    [Range(1, 10)]
    public int maxCoins;
    public GameObject coinObject;

    // Start is called before the first frame update
    void Start()
    {
        health = maxHealth;
        spriteRend = transform.Find("Sprite").GetComponent<SpriteRenderer>();
    }

    // Update is called once per frame
    void Update()
    {
        if (health <= 0)
        {
            if (dropsCoins)
            {
                // The int Random.Range excludes its maximum, so minCoins 2 and maxCoins 5 give 2,
                // 3 or 4 coins; equal bounds give exactly minCoins.
                int randNum = Random.Range(minCoins, maxCoins);
                for (int i = 0; i < randNum; i++)
                {
                    GameObject instance = Instantiate(coinObject, transform.position, Quaternion.identity);
                    float randXVelocity = Random.Range(-1f, 1f);
                    float randYVelocity = Random.Range(0.5f, 1f);
                    instance.GetComponent<Rigidbody2D>().velocity = new Vector2(randXVelocity, randYVelocity);
                    // Each coin body is made non-kinematic so gravity acts on it after the initial
                    // push.
                    instance.GetComponent<Rigidbody2D>().isKinematic = false;
                }
            }

            Destroy(this.gameObject);
        }
    }

    public void Damage(int amount)
    {
        Instantiate(hitParticles, this.transform.position, Quaternion.identity);
        health -= amount;

        // Flash ends on defaultColor, not on whatever colour the sprite had before the hit.
        StartCoroutine("Flash");
    }

    IEnumerator Flash()
    {
        spriteRend.color = colorToFlash;
        yield return new WaitForSeconds(flashTime);
        spriteRend.color = defaultColor;
    }
}
