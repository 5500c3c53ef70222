/*
 * Draws one editor gizmo (a wire box, a line or a wire sphere) in a chosen colour. The onSelected
 * flag decides which callback draws it: with it off, the gizmo always shows; with it on, the gizmo
 * shows only while the object is selected.
 */
using UnityEngine;

public class DrawGizmoOnObject : MonoBehaviour
{
	public GizmoType type;
	public bool onSelected;
	public Vector3 lineStart;
	public Vector3 lineEnd;
	public Vector3 boxSize;
	public float circleRadius;
	public Color gizmoColor;

	/// <summary>
	/// Returns at once when onSelected is set, so the shape is never drawn twice.
	/// </summary>
	private void OnDrawGizmos()
	{
		if (!onSelected)
		{
			Gizmos.color = gizmoColor;
			switch (type)
			{
			case GizmoType.Box:
				Gizmos.DrawWireCube(transform.position, boxSize);
				break;
			case GizmoType.Line:
				// lineStart and lineEnd are used as world positions, not as offsets from this
				// object.
				Gizmos.DrawLine(lineStart, lineEnd);
				break;
			case GizmoType.Circle:
				Gizmos.DrawWireSphere(transform.position, circleRadius);
				break;
			}
		}
	}

	private void OnDrawGizmosSelected()
	{
		if (onSelected)
		{
			Gizmos.color = gizmoColor;
			switch (type)
			{
			case GizmoType.Box:
				Gizmos.DrawWireCube(transform.position, boxSize);
				break;
			case GizmoType.Line:
				Gizmos.DrawLine(lineStart, lineEnd);
				break;
			case GizmoType.Circle:
				Gizmos.DrawWireSphere(transform.position, circleRadius);
				break;
			}
		}
	}
}
