/*
 * Turret that activates when the player is in its PlayerChecker range and it is inactive, off
 * cooldown and not paused. After shootDelay it plays a random cannonSounds clip and fires
 * projectile upward from 0.3 above itself. Cooldown deactivates it after cooldownTime and allows
 * reactivation after a second cooldownTime, so activations are at least twice cooldownTime apart.
 * Leaving range deactivates it early but does not shorten the cooldown.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RockSpitterBehaviour : MonoBehaviour
{
    private TagChecker playerChecker;
    private bool inRange;
    
    public bool isActive;
    private Animator spriteAnim;

    private bool onCooldown;
    public float cooldownTime;

    public GameObject projectile;
    public float shootDelay;
    public AudioClip[] cannonSounds;

    private void Start() {
        playerChecker = transform.Find("PlayerChecker").GetComponent<TagChecker>();
        spriteAnim = transform.Find("Sprite").GetComponent<Animator>();
    }

    private void Update()
    {
        inRange = playerChecker.inRange;

        if (!isActive && inRange && !onCooldown && GameManagerScript.gameState != GameState.Paused) {
            Activate();
        }

        if (!inRange && isActive) {
            Deactivate();
        }
    }

    private void Activate() {
        isActive = true;
        spriteAnim.SetBool("isActive", true);
        StartCoroutine("Cooldown");
        StartCoroutine("ShootDelay");
    }

    private void Deactivate() {
        isActive = false;
        spriteAnim.SetBool("isActive", false);
    }

    IEnumerator ShootDelay() {
        yield return new WaitForSeconds(shootDelay);

        Vector3 shootOffset = new Vector3(0, .3f, 0);

        int randNum = UnityEngine.Random.Range(0, cannonSounds.Length);
        AudioSource.PlayClipAtPoint(cannonSounds[randNum], transform.position, 1);

        GameObject createdProjectile = Instantiate(projectile, transform.position + shootOffset, Quaternion.identity);
        // Applied once with the default force mode, so the launch speed also depends on the
        // projectile's mass.
        createdProjectile.GetComponent<Rigidbody2D>().AddForce(new Vector2(0, 350f));
    }

    IEnumerator Cooldown() {
        onCooldown = true;
        yield return new WaitForSeconds(cooldownTime);
        Deactivate();

        yield return new WaitForSeconds(cooldownTime);
        onCooldown = false;
    }
}
