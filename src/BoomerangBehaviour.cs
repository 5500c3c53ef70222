/*
 * Flies a boomerang horizontally in the direction playerFaceRight gives. After duration seconds it
 * homes toward the player's BoomerangSpot child, and it is destroyed when it touches the Player
 * tag. Two coroutines started in Start drive the switch to returning and a ten-second removal.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BoomerangBehaviour : MonoBehaviour
{
    public bool returning;
    public float speed;
    Rigidbody2D rb;
    GameObject player;
    public float duration;

    public bool playerFaceRight;

    private void Start() {
        rb = GetComponent<Rigidbody2D>();
        player = GameObject.Find("Player").transform.Find("BoomerangSpot").gameObject;
        StartCoroutine("TurnAround");
        StartCoroutine("Expire");
    }

    private void Update()
    {
        if (returning) {
            // The direction is normalized so the return speed stays at speed whatever the
            // distance.
            Vector2 newPos = (player.transform.position - transform.position).normalized;
            rb.velocity = newPos * speed;
        } else {
            if (playerFaceRight) {
                rb.velocity = new Vector2(1 * speed, 0);
            } else {
                rb.velocity = new Vector2(-1 * speed, 0);
            }
        }
    }

    private void OnTriggerEnter2D(Collider2D other) {
        // Touching the player on the way out is ignored; only the return trip ends the flight.
        if (other.CompareTag("Player") && returning) {
            Destroy(gameObject);
        }
    }

    IEnumerator TurnAround() {
        yield return new WaitForSeconds(duration);
        returning = true;
    }

    IEnumerator Expire() {
        yield return new WaitForSeconds(10);
        if (gameObject != null) {
            Destroy(gameObject);
        }
    }


}
