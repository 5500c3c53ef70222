/*
 * Moves a child collider back and forth between this object's position and a point distanceToMove
 * away in a chosen direction, at speed units per second. When pauseBetween is set, it waits
 * pauseTime at each end before turning around. The editor also draws the path as a red line.
 */
using System.Collections;
using UnityEngine;

public class FloatingPlatform : MonoBehaviour
{
	public Direction directionToMove;
	public float distanceToMove;
	public bool reverse;
	public GameObject movingCollider;
	public float speed;
	public Vector3 endLocation;
	public bool pauseBetween;
	public float pauseTime;
	/// <summary>
	/// Set by PauseBetween; while it is true, Update does nothing.
	/// </summary>
	private bool isPaused;

	private void Update()
	{
		if (isPaused)
		{
			return;
		}
		switch (directionToMove)
		{
		case Direction.Up:
			// The end point is recomputed from the current position each frame, so moving the
			// platform root carries the whole path. z is forced to 0.
			endLocation = new Vector3(transform.position.x, transform.position.y + distanceToMove, 0f);
			break;
		case Direction.Down:
			endLocation = new Vector3(transform.position.x, transform.position.y - distanceToMove, 0f);
			break;
		case Direction.Left:
			endLocation = new Vector3(transform.position.x - distanceToMove, transform.position.y, 0f);
			break;
		case Direction.Right:
			endLocation = new Vector3(transform.position.x + distanceToMove, transform.position.y, 0f);
			break;
		}
		if (!reverse)
		{
			// MoveTowards never overshoots. At speed 2 and 0.02 s per frame, it moves 0.04 units
			// each frame.
			movingCollider.transform.position = Vector3.MoveTowards(movingCollider.transform.position, endLocation, speed * Time.deltaTime);
			// Arrival counts as being within 0.1 units, not an exact match.
			if (Vector3.Distance(movingCollider.transform.position, endLocation) < 0.1f)
			{
				if (pauseBetween)
				{
					// StartCoroutine runs PauseBetween up to its first yield at once, so isPaused
					// is already true and the next frame returns early instead of starting another
					// pause.
					StartCoroutine("PauseBetween");
				}
				else
				{
					reverse = true;
				}
			}
		}
		else
		{
			movingCollider.transform.position = Vector3.MoveTowards(movingCollider.transform.position, transform.position, speed * Time.deltaTime);
			if (Vector3.Distance(movingCollider.transform.position, transform.position) < 0.1f)
			{
				if (pauseBetween)
				{
					StartCoroutine("PauseBetween");
					// This return skips the direction change, because the coroutine flips reverse
					// when the pause ends.
					return;
				}
				reverse = false;
			}
		}
	}

	private void OnDrawGizmos()
	{
		Gizmos.color = Color.red;
		switch (directionToMove)
		{
		case Direction.Up:
			Gizmos.DrawLine(transform.position, new Vector3(transform.position.x, transform.position.y + distanceToMove, 0f));
			break;
		case Direction.Down:
			Gizmos.DrawLine(transform.position, new Vector3(transform.position.x, transform.position.y - distanceToMove, 0f));
			break;
		case Direction.Left:
			Gizmos.DrawLine(transform.position, new Vector3(transform.position.x - distanceToMove, transform.position.y, 0f));
			break;
		case Direction.Right:
			Gizmos.DrawLine(transform.position, new Vector3(transform.position.x + distanceToMove, transform.position.y, 0f));
			break;
		}
	}

	private IEnumerator PauseBetween()
	{
		isPaused = true;
		yield return new WaitForSeconds(pauseTime);
		// Flipping here, after the wait, sends the platform the other way once the pause is over.
		reverse = !reverse;
		isPaused = false;
	}
}
