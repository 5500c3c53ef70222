/*
 * Moves the player from input each frame: while the game is not paused it sets horizontal velocity
 * from the Horizontal axis, mirrors the transform to face the movement, drives the Walking and
 * InAir animator bools and the run particles, and starts jumps. Ground state is copied from a
 * GroundChecker child; being grounded resets the jump count, and the first grounded frame after
 * time in the air fires a Squish trigger. Jumps and attacks use short coroutines that set the
 * jumpCooldown and canAttack flags and count air jumps after a delay. Start must run first, since
 * it resolves children by name.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerMovement : MonoBehaviour
{
    public bool canMove;
    public bool isGrounded;
    public bool canJump;
    public bool canAttack;

    public bool facingRight = true;
    bool activateSquish;

    /// <summary>
    /// Number of counted jumps since last standing on ground; compared against maxJumps and reset
    /// to 0 on every grounded frame.
    /// </summary>
    int jumpCount;
    public int maxJumps;
    int randNum;

    bool jumpCooldown;

    public float moveSpeed;
    public float jumpHeight;

    float moveX;
    public float attackCooldown;


    public Rigidbody2D rb;
    SpriteRenderer spriteRend;
    Animator spriteHolderAnim;
    public Animator spriteAnim;
    GroundChecker groundCheck;

    public AudioClip[] jumpSounds;

    public GameObject runParticles;
    GameObject createdRunParticles;

    public GameObject playerSwing;
    GameObject attackSpot;
    public AudioClip[] attackSounds;

    private GameManagerScript gameManager;

    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        spriteRend = transform.Find("SpriteHolder").transform.Find("Sprite").GetComponent<SpriteRenderer>();
        spriteAnim = transform.Find("SpriteHolder").transform.Find("Sprite").GetComponent<Animator>();
        groundCheck = transform.Find("GroundChecker").GetComponent<GroundChecker>();
        attackSpot = transform.Find("AttackSpot").gameObject;
        spriteHolderAnim = transform.Find("SpriteHolder").GetComponent<Animator>();

        gameManager = GameObject.Find("GameManager").GetComponent<GameManagerScript>();
    }

    // Update is called once per frame
    void Update()
    {
        // While paused the body is made kinematic and stopped so it hangs in place; reload and pause
        // are still read during a pause, movement and jumping are not.
        if (GameManagerScript.gameState == GameState.Paused)
        {
            rb.isKinematic = true;
            rb.velocity = Vector2.zero;
            if (isGrounded)
            {
                spriteAnim.SetBool("Walking", false);
            }
        } else
        {
            rb.isKinematic = false;
        }
        if (Input.GetButtonDown("Reload"))
        {
            // Reload and Pause are read before the pause check below, so both still work while
            // paused.
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        }
        if (Input.GetButtonDown("Pause"))
        {
            gameManager.TogglePause();
        }
        if (groundCheck.isGrounded)
        {
            isGrounded = true;
            // Clearing here every frame means a jump only counts once JumpCountDelay finds the
            // player still airborne.
            jumpCount = 0;
        } else
        {
            isGrounded = false;
        }
        // activateSquish is set on every airborne frame, so this fires the trigger once, on the
        // first grounded frame after being in the air.
        if (isGrounded && activateSquish == true)
        {
            activateSquish = false;
            spriteHolderAnim.SetTrigger("Squish");
        }

        if (canMove && GameManagerScript.gameState != GameState.Paused)
        {
            moveX = Input.GetAxis("Horizontal");
            rb.velocity = new Vector2(moveX * moveSpeed, rb.velocity.y);

            if (moveX != 0)
            {
                spriteAnim.SetBool("Walking", true);
                // A new particle object is spawned only when none exists or the previous one has
                // been destroyed, so at most one runs at a time.
                if (isGrounded && createdRunParticles == null)
                {
                    createdRunParticles = Instantiate(runParticles, transform.Find("RunParticleSpot").transform.position, Quaternion.identity, transform);
                }

            } else
            {
                spriteAnim.SetBool("Walking", false);
                if (createdRunParticles != null)
                {
                    // Stop halts emission while the object stays, so live particles finish and
                    // createdRunParticles stays non-null.
                    createdRunParticles.GetComponent<ParticleSystem>().Stop();
                }
            }

            if (!isGrounded)
            {
                activateSquish = true;
                spriteAnim.SetBool("InAir", true);
                if (createdRunParticles != null)
                {
                    createdRunParticles.GetComponent<ParticleSystem>().Stop();
                }
            }
            else
            {
                spriteAnim.SetBool("InAir", false);
            }


            if (moveX > 0)
            {
                facingRight = true;
                // Flipping the x scale mirrors every child too, such as AttackSpot; a moveX of
                // exactly 0 leaves the facing as it was.
                this.transform.localScale = new Vector3(1, 1, 1);
            }
            if (moveX < 0)
            {
                facingRight = false;
                this.transform.localScale = new Vector3(-1, 1, 1);
            }

            // All four must hold: jumping allowed, fewer counted jumps than maxJumps, and no jump
            // in the last 0.1 seconds.
            if (Input.GetButtonDown("Jump") && canJump == true && jumpCount < maxJumps && jumpCooldown == false)
            {
                Jump();
            }
        }
    }

    void Jump()
    {
        if (jumpCooldown == false)
        {
            StartCoroutine("JumpCooldown");
            rb.velocity = new Vector2(rb.velocity.x, jumpHeight);
            // JumpCountDelay counts the jump 0.1 seconds later only if the player has left the
            // ground; with maxJumps 2, a ground jump counts 1, one air jump counts 2, and a third
            // press is refused.
            StartCoroutine("JumpCountDelay");
        }
        // The int overload of Random.Range excludes its maximum, so the index runs from 0 to
        // Length - 1.
        randNum = Random.Range(0, jumpSounds.Length);
        AudioSource.PlayClipAtPoint(jumpSounds[randNum], transform.position, 1);
    }

    IEnumerator JumpCountDelay()
    {
        yield return new WaitForSeconds(0.1f);
        if (isGrounded == false)
        {
            jumpCount++;
        }
    }

    IEnumerator JumpCooldown()
    {
        jumpCooldown = true;
        yield return new WaitForSeconds(0.1f);
        jumpCooldown = false;
    }

    /// <summary>
    /// Does not test canAttack itself; UseItem.UseBat checks it before calling.
    /// </summary>
    public void Attack()
    {
        StartCoroutine("AttackCooldown");
        spriteAnim.SetTrigger("Attack");
        StartCoroutine("AttackDelay");
    }

    /// <summary>
    /// The swing object appears 0.1 seconds after the Attack trigger and is parented to attackSpot,
    /// so it follows the player's position and facing.
    /// </summary>
    IEnumerator AttackDelay()
    {
        yield return new WaitForSeconds(0.1f);
        Instantiate(playerSwing, attackSpot.transform.position, Quaternion.identity, attackSpot.transform);

        int randNum = Random.Range(0, attackSounds.Length);
        AudioSource.PlayClipAtPoint(attackSounds[randNum], this.transform.position, 1);
    }

    IEnumerator AttackCooldown()
    {
        // canAttack stays false for attackCooldown seconds, which is what UseBat checks.
        canAttack = false;
        yield return new WaitForSeconds(attackCooldown);
        canAttack = true;
    }
}
