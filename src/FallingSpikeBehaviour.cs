/*
 * Drops a spike once a TagChecker child reports something in range. It first plays a prepping
 * wiggle animation, then after wiggleTime makes the Collider child's rigidbody dynamic so physics
 * takes over.
 */
using System.Collections;
using UnityEngine;

public class FallingSpikeBehaviour : MonoBehaviour
{
	private Animator spikeAnim;
	public bool triggered;
	public TagChecker tagCheck;
	public float wiggleTime;
	private Rigidbody2D rb;

	private void Start()
	{
		tagCheck = transform.Find("TagChecker").GetComponent<TagChecker>();
		rb = transform.Find("Collider").GetComponent<Rigidbody2D>();
		spikeAnim = transform.Find("Collider").GetComponent<Animator>();
	}

	private void Update()
	{
		// The triggered flag keeps the fall sequence from restarting every frame while the target
		// stays in range.
		if (tagCheck.inRange && !triggered)
		{
			PrepFall();
		}
	}

	private void PrepFall()
	{
		triggered = true;
		spikeAnim.SetBool("Prepping", true);
		StartCoroutine("WaitTime");
	}

	private void Fall()
	{
		rb.isKinematic = false;
	}

	private IEnumerator WaitTime()
	{
		yield return new WaitForSeconds(wiggleTime);
		// The animator is turned off so the wiggle animation stops driving the collider while it
		// falls.
		spikeAnim.enabled = false;
		Fall();
	}
}
