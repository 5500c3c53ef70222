/*
 * Walks a Rigidbody2D sideways at moveSpeed and turns it around whenever the child GroundChecker
 * reports no ground. The result is a patrol that goes back and forth along a ledge. Pausing zeroes
 * velocity and skips the per-frame velocity write, but turning still happens while paused.
 */
using UnityEngine;

public class BackAndForthMovement : MonoBehaviour
{
    private GroundChecker groundChecker;
    /// <summary>
    /// Horizontal direction multiplier, always 1 or -1; Flip negates it.
    /// </summary>
    private float moveX = 1f;

    private bool hitGround;
    private Rigidbody2D rb;

    public float moveSpeed;

    public bool facingRight = true;

    private bool canMove = true;

    private void Start() {
        groundChecker = transform.Find("GroundChecker").GetComponent<GroundChecker>();
        rb = GetComponent<Rigidbody2D>();
    }

    private void Update()
    {
        if (GameManagerScript.gameState == GameState.Paused) {
            rb.velocity = Vector2.zero;
            canMove = false;
        } else {
            canMove = true;
        }

        hitGround = groundChecker.isGrounded;

        if (!hitGround) {
            Flip();
        }

        if (canMove) {
            rb.velocity = new Vector2(moveSpeed * moveX, rb.velocity.y);
        }
    }

    private void Flip() {
        moveX = moveX * -1;
        if (facingRight) {
            transform.localScale = new Vector3(-1, 1, 1);
        } else {
            transform.localScale = new Vector3(1, 1, 1);
        }

        facingRight = !facingRight;
    }


}
