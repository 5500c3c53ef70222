/*
 * Tracks the player's hit points and runs the hurt and death sequence. The Damage methods subtract
 * health, play a random hurt clip, start a timed invulnerability window and a colour flash. The
 * two-argument form also shoves the player away from the way they face. Update clamps health every
 * frame and calls Die once it reaches zero, so Damage never checks for death itself. Die stops
 * movement and pops the body upward, then chained one-second coroutines fill the screen wipe and
 * reload the current scene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using static GameManagerScript;

public class PlayerHealth : MonoBehaviour
{

    /// <summary>
    /// Guards Die so Update triggers it only once, and stops knockback and flashes from handing
    /// back control or colour after death.
    /// </summary>
    public bool isAlive = true;

    public int currentHealth;
    public int maxHealth;
    public bool isInvul;
    public float invulTime;
    public SpriteRenderer spriteRend;
    public Color colorToFlash;
    public float flashDuration;
    Animator spriteAnim;
    PlayerMovement playerMovement;

    public AudioClip[] hurtSounds;

    public bool isMagic;
    // Start is called before the first frame update
    void Start()
    {
        playerMovement = GetComponent<PlayerMovement>();

        // Expects a child named SpriteHolder holding a child named Sprite; the Animator is read
        // from that same sprite object.
        spriteRend = transform.Find("SpriteHolder").transform.Find("Sprite").GetComponent<SpriteRenderer>();
        spriteAnim = spriteRend.GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        // Damage can push health below zero, and clamping here floors it at 0 before the death
        // check.
        currentHealth = Mathf.Clamp(currentHealth, 0, maxHealth);

        if (currentHealth <= 0 && isAlive == true)
        {
            Die();
        }

    }

    /// <summary>
    /// While isMagic is set, the player ignores Damage and instead deals 99 to any Enemy-tagged
    /// collider it touches.
    /// </summary>
    private void OnCollisionEnter2D(Collision2D other)
    {
        if (isMagic && other.collider.CompareTag("Enemy"))
        {
            other.collider.GetComponent<EnemyHealth>().Damage(99);
        }
    }

    public void Heal(int amount)
    {
        // Caps at maxHealth: with current 8, max 10 and amount 5, health becomes 10.
        if (currentHealth + amount >= maxHealth)
        {
            currentHealth = maxHealth;
        }
        else
        {
            currentHealth = currentHealth + amount;
        }
    }

    public void Damage(int amount)
    {
        if (isInvul == false && isMagic == false)
        {
            int randomSound = UnityEngine.Random.Range(0, hurtSounds.Length);
            AudioSource.PlayClipAtPoint(hurtSounds[randomSound], transform.position, 1f);

            currentHealth = currentHealth - amount;
            // The coroutine is started by its name as a string, so the coroutine methods must keep
            // these exact names.
            StartCoroutine("Invulnerability");
            if (isAlive == true)
            {
                StartCoroutine("FlashColor");
            }
        }

    }
    public void Damage(int amount, float knockbackForce)
    {
        if (isInvul == false && isMagic == false)
        {
            int randomSound = UnityEngine.Random.Range(0, hurtSounds.Length);
            AudioSource.PlayClipAtPoint(hurtSounds[randomSound], transform.position, 1f);

            currentHealth = currentHealth - amount;
            StartCoroutine("Invulnerability");
            if (isAlive == true)
            {
                StartCoroutine("FlashColor");
            }

            if (GameManagerScript.gameState != GameState.Paused)
            {
                Knockback(knockbackForce);
            }

        }
    }


    private void Knockback(float force)
    {

        playerMovement.canMove = false;
        // Pushes opposite to the facing direction: facing right with force 300 gives a force of
        // (-300, 200).
        int hitDirection = 0;
        if (playerMovement.facingRight == true)
        {
            hitDirection = -1;
        }
        else
        {
            hitDirection = 1;
        }

        GetComponent<Rigidbody2D>().AddForce(new Vector2(hitDirection * force, 200f));

        StartCoroutine("KnockbackDelay");

    }

    IEnumerator KnockbackDelay()
    {
        yield return new WaitForSeconds(0.4f);
        // If the player dies during the 0.4 s delay, movement stays disabled.
        if (isAlive == true)
        {
            playerMovement.canMove = true;
        }
    }

    public void Die()
    {
        isAlive = false;
        
        spriteAnim.SetBool("isDead", true);
        playerMovement.canMove = false;

        GameManagerScript.FreezeCamera();

        playerMovement.rb.velocity = Vector2.zero;
        // With the collider disabled, the body no longer collides with anything while it is popped
        // upward.
        GetComponent<CapsuleCollider2D>().enabled = false;

        playerMovement.rb.AddForce(new Vector2(0, 300));

        StartCoroutine("DeathDelay");

    }

    IEnumerator FlashColor()
    {
        spriteRend.color = colorToFlash;
        yield return new WaitForSeconds(flashDuration);
        spriteRend.color = Color.white;

    }

    IEnumerator Invulnerability()
    {
        isInvul = true;
        yield return new WaitForSeconds(invulTime);
        isInvul = false;

    }
    IEnumerator DeathDelay()
    {
        yield return new WaitForSeconds(1f);
        // The reload waits one more second after the wipe starts, two seconds after death in
        // total.
        ScreenWipeBehaviour.Fill();

        StartCoroutine("SceneChangeDelay");
    }

    IEnumerator SceneChangeDelay()
    {
        yield return new WaitForSeconds(1f);

        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
}
