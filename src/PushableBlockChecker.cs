/*
 * Sets the player's Pushing animation state while the player moves against a Ground-tagged
 * collider on the Pushable layer. On first contact, pushing starts at any horizontal normal with
 * nonzero x velocity. During continued contact, facingRight must match the side given by the
 * contact normal and speed must exceed 0.25. Pushing stops when x velocity is exactly zero or
 * contact ends.
 */
using UnityEngine;

public class PushableBlockChecker : MonoBehaviour
{
    public bool isPushing;

    private PlayerMovement playerMovement;

    public LayerMask pushableLayer;

    private void Start() {
        playerMovement = GetComponent<PlayerMovement>();
    }

    private void Update()
    {
        // Checked every frame, so a single frame at exactly zero horizontal speed ends the pushing
        // state.
        if (playerMovement.rb.velocity.x == 0) {
            StopPushing();
        }
    }

    private void OnCollisionEnter2D(Collision2D other) {
        if (other.collider.CompareTag("Ground") && !isPushing && other.collider.gameObject.layer == LayerMask.NameToLayer("Pushable")) {
            foreach (ContactPoint2D contact in other.contacts) {
                // Any nonzero horizontal normal passes; a contact straight from above or below has
                // x of 0 and is skipped.
                if (contact.normal.x < 0 || contact.normal.x > 0) {
                    if (playerMovement.rb.velocity.x != 0) {
                        StartPushing();
                    }
                }
            }
        }
    }

    private void OnCollisionStay2D(Collision2D other) {
        if (other.collider.CompareTag("Ground") && !isPushing && other.collider.gameObject.layer == LayerMask.NameToLayer("Pushable")) {
            foreach (ContactPoint2D contact in other.contacts) {
                // Stricter than Enter: a normal.x below zero needs facingRight, and above zero
                // needs facing left. Speed must also exceed 0.25, so 0.2 does not start pushing
                // here.
                if (contact.normal.x < 0) {
                    if (playerMovement.facingRight) {
                        if (Mathf.Abs(playerMovement.rb.velocity.x) > .25f) {
                            StartPushing();
                        }
                    }
                }


                if (contact.normal.x > 0) {
                    if (!playerMovement.facingRight) {
                        if (Mathf.Abs(playerMovement.rb.velocity.x) > .25f) {
                            StartPushing();
                        }
                    }
                }
            }
        }
    }

    private void OnCollisionExit2D(Collision2D other) {
        if (other.collider.CompareTag("Ground") && isPushing && other.collider.gameObject.layer == LayerMask.NameToLayer("Pushable")) {
            StopPushing();
        }
    }

    private void StartPushing() {
        isPushing = true;
        playerMovement.spriteAnim.SetBool("Pushing", true);
    }

    private void StopPushing() {
        isPushing = false;
        playerMovement.spriteAnim.SetBool("Pushing", false);
    }
}
