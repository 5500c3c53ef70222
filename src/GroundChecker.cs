/*
 * Sets isGrounded each frame by casting down over five layer masks. On a checker tagged Player, it
 * also reparents the checker's parent under a platform it stands on, and detaches it otherwise.
 */
using UnityEngine;

public class GroundChecker : MonoBehaviour
{
	public LayerMask tagToCheck;
	public LayerMask platformLayer;
	public LayerMask breakableLayer;
	public LayerMask diggableLayer;
	public LayerMask pushableLayer;
	public bool isGrounded;
	public float distance;

	private void Update()
	{
		isGrounded = IsGrounded();
	}

	private bool IsGrounded()
	{
		Vector2 origin = transform.position;
		Vector2 down = Vector2.down;
		RaycastHit2D groundHit = Physics2D.Raycast(origin, down, distance, tagToCheck);
		RaycastHit2D platformHit = Physics2D.Raycast(origin, down, distance, platformLayer);
		RaycastHit2D breakableHit = Physics2D.Raycast(origin, down, distance, breakableLayer);
		RaycastHit2D diggableHit = Physics2D.Raycast(origin, down, distance, diggableLayer);
		RaycastHit2D pushableHit = Physics2D.Raycast(origin, down, distance, pushableLayer);
		// Any one of the five rays hitting counts as grounded.
		if (groundHit.collider != null || platformHit.collider != null || breakableHit.collider != null || diggableHit.collider != null || pushableHit.collider != null)
		{
			if (platformHit.collider != null)
			{
				if (gameObject.tag == "Player")
				{
					// The checker's parent becomes a child of the platform, so it moves along when
					// the platform's transform moves.
					transform.parent.SetParent(platformHit.transform);
				}
			}
			else if (gameObject.tag == "Player")
			{
				// Standing on non-platform ground detaches the parent again, as does being
				// airborne below.
				transform.parent.SetParent(null);
			}
			return true;
		}
		if (gameObject.tag == "Player")
		{
			transform.parent.SetParent(null);
		}
		return false;
	}

	private void OnDrawGizmos()
	{
		Gizmos.color = Color.red;
		Gizmos.DrawLine(transform.position, transform.position + new Vector3(0f, -distance, 0f));
	}
}
