/*
 * Enemy that faces the player and repeatedly lobs projectile from its Hand child while the player
 * is inside its PlayerChecker range. Throw sets isThrowing, plays the throw animation, waits
 * throwWait, then starts SpawnProjectile. SpawnProjectile launches the projectile and clears
 * isThrowing after timeBetweenThrows. That flag gates Update, so only one cycle runs at a time.
 * While paused, Update neither turns nor starts throws, but coroutines already running are not
 * stopped.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ChubBehaviour : MonoBehaviour
{
    public TagChecker playerChecker;

    public bool isThrowing;

    private Animator spriteAnim;

    public float timeBetweenThrows;

    private GameObject player;

    public bool facingRight;

    public GameObject projectile;

    private Transform handPos;

    private GameObject createdProjectile;

    public float throwForce;
    public float throwHeight;

    private bool canMove = true;

    public float throwWait;

    public float throwMultiplier;

    private void Start() {
        playerChecker = transform.Find("PlayerChecker").GetComponent<TagChecker>();
        spriteAnim = transform.Find("Sprite").GetComponent<Animator>();

        player = GameObject.FindGameObjectWithTag("Player").gameObject;
        handPos = transform.Find("Hand").transform;
    }

    private void Update()
    {
        if (GameManagerScript.gameState == GameState.Paused) {
            
            canMove = false;
        } else {
            
            canMove = true;
        }

        if (canMove) {
            if (playerChecker.inRange) {
                if (!isThrowing) {
                    // Only reached when isThrowing is false, so no throw cycle is midway when
                    // coroutines are cleared.
                    StopAllCoroutines();
                    StartCoroutine("Throw");
                }
            }

            if (player.transform.position.x > transform.position.x) {
                facingRight = true;
            }

            if (player.transform.position.x < transform.position.x) {
                facingRight = false;
            }

            if (facingRight) {
                // Facing right mirrors the object to x scale -1, the opposite convention from
                // BackAndForthMovement; the Hand child mirrors with it.
                transform.localScale = new Vector3(-1, 1, 1);
            } else {
                transform.localScale = new Vector3(1, 1, 1);
            }
        }
        

        
    }

    IEnumerator SpawnProjectile() {
        createdProjectile = Instantiate(projectile, handPos.position, Quaternion.identity);
        // Horizontal launch speed grows with 3D distance and overwrites throwForce on each throw.
        // For example, 4 units apart with throwMultiplier 1.5 gives 6, with throwHeight as the
        // vertical speed.
        throwForce = Vector3.Distance(transform.position, player.transform.position) * throwMultiplier;

        if (facingRight) {
            createdProjectile.GetComponent<Rigidbody2D>().velocity = new Vector2(throwForce, throwHeight);
        } else {
            createdProjectile.GetComponent<Rigidbody2D>().velocity = new Vector2(throwForce * -1, throwHeight);
        }

        yield return new WaitForSeconds(timeBetweenThrows);
        isThrowing = false;
    }

    IEnumerator Throw() {
        isThrowing = true;
        spriteAnim.SetTrigger("Throw");
        yield return new WaitForSeconds(throwWait);
        StartCoroutine("SpawnProjectile");
    }
}
