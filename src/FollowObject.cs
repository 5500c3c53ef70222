/*
 * Makes this object ease toward a target's position plus an offset each frame; it does nothing
 * while the target is null.
 */
using UnityEngine;

public class FollowObject : MonoBehaviour
{
	public Transform target;
	public float speed;
	public Vector3 offset;
	private Vector3 newPos;

	private void Start()
	{
	}

	private void Update()
	{
		if (target != null)
		{
			newPos = target.position + offset;
			// Lerp by speed times deltaTime covers a fixed fraction of the gap each frame: speed 5
			// at 0.02 s covers 10%.
			transform.position = Vector3.Lerp(transform.position, newPos, speed * Time.deltaTime);
		}
	}
}
