/*
 * Waits startDelay seconds after Start, then fires the Raise trigger once on the Animator of the
 * child named Collider.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RaisingPlatformDelay : MonoBehaviour
{
    public float startDelay;
    Animator colliderAnim;

    // Start is called before the first frame update
    void Start()
    {
        colliderAnim = transform.Find("Collider").GetComponent<Animator>();
        StartCoroutine("Delay");

    }

    IEnumerator Delay()
    {
        yield return new WaitForSeconds(startDelay);
        colliderAnim.SetTrigger("Raise");
    }
}
