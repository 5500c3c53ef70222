/*
 * Walks a title-screen character across the UI. Update sets velocity and the Walking bool from
 * isWalking, and wraps the anchored x from 900 back to -900. WalkDelay loops forever: if x lies
 * within -716 to 716 it stands still for duration, then it walks for duration and starts again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TitlePlayer : MonoBehaviour
{
    Animator spriteAnim;
    bool isWalking;
    Rigidbody2D rb;
    RectTransform playerPos;
    public float walkSpeed;
    public float duration;

    // Start is called before the first frame update
    void Start()
    {
        playerPos = GetComponent<RectTransform>();
        spriteAnim = GetComponent<Animator>();
        rb = GetComponent<Rigidbody2D>();
        StartCoroutine("WalkDelay");
    }

    // Update is called once per frame
    void Update()
    {
        if (isWalking)
        {
            spriteAnim.SetBool("Walking", true);
            rb.velocity = new Vector2(walkSpeed, 0);
        } else
        {
            spriteAnim.SetBool("Walking", false);
            rb.velocity = Vector2.zero;
        }

        // When the character reaches x 900 it is moved to x -900, on the same y.
        if (playerPos.anchoredPosition.x >= 900)
        {
            playerPos.anchoredPosition = new Vector2(-900, playerPos.anchoredPosition.y);
        }
    }

    IEnumerator WalkDelay()
    {
        // With duration 2, a cycle starting at x -900 walks for 2 seconds with no pause; a cycle
        // starting inside the band pauses for 2 seconds, then walks for 2.
        if (playerPos.anchoredPosition.x >= -716 && playerPos.anchoredPosition.x <= 716)
        {
            isWalking = false;
            yield return new WaitForSeconds(duration);
        }

        isWalking = true;
        yield return new WaitForSeconds(duration);
        StartCoroutine("WalkDelay");
    }
    
}
