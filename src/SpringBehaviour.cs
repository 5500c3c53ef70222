/*
 * Launches the player upward when the player collides with this object: it adds an upward force to
 * the player's body, plays springSound, and sets Active on two animators. Cooldown holds
 * onCooldown true for cooldown seconds and then calls DeactivateSpring, so isActive and onCooldown
 * both block further launches until that time has passed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpringBehaviour : MonoBehaviour
{
    bool isActive;
    Animator springAnim;
    Animator spriteAnim;
    public float cooldown;
    bool onCooldown;
    public float forceToAdd;
    public AudioClip springSound;

    // Start is called before the first frame update
    void Start()
    {
        springAnim = transform.GetComponentInParent<Animator>();
        // The sprite animator is found by going up two parents and then down to a child named
        // Sprite.
        spriteAnim = transform.parent.transform.parent.transform.Find("Sprite").GetComponent<Animator>();
    }

    void OnCollisionEnter2D(Collision2D other)
    {
        if (isActive == false && onCooldown == false)
        {
            if (other.collider.CompareTag("Player"))
            {
                // AddForce uses the default Force mode, applied once, so forceToAdd has to be
                // large enough for a single step.
                other.collider.GetComponent<Rigidbody2D>().AddForce(new Vector2(0, forceToAdd));
                ActivateSpring();
            }
        }
    }

    void ActivateSpring()
    {
        AudioSource.PlayClipAtPoint(springSound, this.transform.position, 1);
        springAnim.SetBool("Active", true);
        spriteAnim.SetBool("Active", true);
        isActive = true;
        StartCoroutine("Cooldown");
    }

    void DeactivateSpring()
    {
        springAnim.SetBool("Active", false);
        spriteAnim.SetBool("Active", false);
        isActive = false;
    }

    IEnumerator Cooldown()
    {
        onCooldown = true;
        yield return new WaitForSeconds(cooldown);
        onCooldown = false;
        DeactivateSpring();
    }
}
