/*
 * Drives the parent's Rigidbody2D toward the player horizontally at xSpeed, while the vertical
 * velocity flips sign every changeRate seconds to produce a zigzag. Facing only changes once the
 * player is more than slackAmount to either side, so within that band the previous direction is
 * kept.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SineMovement : MonoBehaviour
{
    Rigidbody2D rb;
    public float changeRate;
    public float ySpeed;
    public float xSpeed;
    /// <summary>
    /// Starts at 0, so vertical velocity is zero until the first ChangeRate delay ends; after that
    /// it alternates between 1 and -1.
    /// </summary>
    int swapDirection;
    public bool facingRight;
    GameObject player;

    public float slackAmount;

    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.Find("Player");
        rb = this.transform.parent.GetComponent<Rigidbody2D>();
        StartCoroutine("ChangeRate");
    }

    // Update is called once per frame
    void Update()
    {
        if (player.transform.position.x > this.transform.parent.transform.position.x + slackAmount)
        {
            facingRight = true;
        }
        else if (player.transform.position.x < this.transform.parent.transform.position.x - slackAmount)
        {
            facingRight = false;
        }
        if (facingRight == true)
        {
            rb.velocity = new Vector2(xSpeed, ySpeed * swapDirection);
            // The parent is mirrored here; facing right uses an x scale of -1.
            this.transform.parent.localScale = new Vector3(-1, 1, 1);
        } else
        {
            rb.velocity = new Vector2(-xSpeed, ySpeed * swapDirection);
            this.transform.parent.localScale = new Vector3(1, 1, 1);
        }
    }

    void SwapDirection()
    {
        if (swapDirection == 1)
        {
            swapDirection = -1;
        } else
        {
            swapDirection = 1;
        }
    }

    /// <summary>
    /// Restarts itself after each swap, so the flips continue every changeRate seconds for the
    /// object's lifetime.
    /// </summary>
    IEnumerator ChangeRate()
    {
        yield return new WaitForSeconds(changeRate);
        SwapDirection();
        StartCoroutine("ChangeRate");
    }
}
