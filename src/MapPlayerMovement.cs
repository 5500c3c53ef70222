/*
 * Moves a top-down map character from the raw Horizontal and Vertical axes and drives the Walking
 * animation. It mirrors the sprite to the last horizontal direction and plays alternating
 * footsteps. A footstep plays at most once per footStepRate seconds, gated by the cooldown flag
 * that FootstepDelay holds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MapPlayerMovement : MonoBehaviour
{
    public float moveSpeed;
    public bool isWalking;
    private Rigidbody2D rb;
    private Animator spriteAnim;
    private float moveX;
    private float moveY;
    public bool canMove = true;
    public bool facingRight = true;

    public AudioClip[] footstepSounds;
    public float footStepRate;
    private bool footstepCooldown;
    private int stepIndex;

    private void Start() {
        rb = GetComponent<Rigidbody2D>();
        spriteAnim = transform.Find("Sprite").GetComponent<Animator>();
    }

    /// <summary>
    /// While canMove is false the player stands still: no walking state or footsteps, and the
    /// facing is kept.
    /// </summary>
    private void Update()
    {
        if (canMove) {
            Move();
        } else {
            moveX = 0;
            moveY = 0;
            rb.velocity = Vector2.zero;
        }

        if (moveX != 0 || moveY != 0) {
            isWalking = true;
            spriteAnim.SetBool("Walking", true);

            if (!footstepCooldown) {
                // The coroutine sets the cooldown flag before its first wait, so the following
                // frames already see it.
                StartCoroutine("FootstepDelay");
                PlayFootstep();
            }
            
        } else {
            isWalking = false;
            spriteAnim.SetBool("Walking", false);
        }

        // Purely vertical movement leaves moveX at 0 and keeps the previous facing.
        if (moveX < 0) {
            facingRight = false;
            transform.localScale = new Vector3(-1, transform.localScale.y, transform.localScale.z);
        } else if (moveX > 0) {
            facingRight = true;
            transform.localScale = new Vector3(1, transform.localScale.y, transform.localScale.z);
        }
    }

    private void Move() {
        moveX = Input.GetAxisRaw("Horizontal");
        moveY = Input.GetAxisRaw("Vertical");
        // The axes are not normalized, so with both at 1 the speed is about 1.41 times moveSpeed.
        rb.velocity = new Vector2(moveX * moveSpeed, moveY * moveSpeed);
    }

    private void PlayFootstep() {
        // Plays at the main camera's position at volume 0.25. It needs at least two
        // footstepSounds, since stepIndex alternates between 0 and 1.
        AudioSource.PlayClipAtPoint(footstepSounds[stepIndex], Camera.main.transform.position, .25f);

        if (stepIndex == 1) {
            stepIndex = 0;
        } else {
            stepIndex = 1;
        }
    }

    IEnumerator FootstepDelay() {
        footstepCooldown = true;
        yield return new WaitForSeconds(footStepRate);
        footstepCooldown = false;
    }
}
