/*
 * Loops the Animator's Drop bool forever: true for waitTime seconds, then false for waitTime, then
 * the coroutine restarts itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CrusherBehaviour : MonoBehaviour
{
    public bool activated;
    public Animator anim;

    public float waitTime;

    public bool landed;

    private void Start() {
        StartCoroutine("Drop");
    }

    IEnumerator Drop () {
        anim.SetBool("Drop", true);
        yield return new WaitForSeconds(waitTime);
        anim.SetBool("Drop", false);
        yield return new WaitForSeconds(waitTime);
        StartCoroutine("Drop");
    }
}
