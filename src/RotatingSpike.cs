/*
 * Fires the Rotate trigger in an endless loop: Prep waits startDelay, Spin triggers and waits
 * interval, then Prep runs again. With startDelay 1 and interval 2, rotations start at 1, 4 and 7
 * seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RotatingSpike : MonoBehaviour
{
    public Animator anim;
    public float startDelay;
    public float interval;

    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();
        StartCoroutine("Prep");
    }

    IEnumerator Prep()
    {
        yield return new WaitForSeconds(startDelay);
        StartCoroutine("Spin");
    }
    IEnumerator Spin()
    {
        anim.SetTrigger("Rotate");
        yield return new WaitForSeconds(interval);
        StartCoroutine("Prep");
    }
}
