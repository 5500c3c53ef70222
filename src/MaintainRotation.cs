using UnityEngine;

/// <summary>
/// Keeps the start world rotation, undoing rotation inherited from a parent.
/// </summary>
public class MaintainRotation : MonoBehaviour
{
	public Vector3 initialRotation;

	private void Start()
	{
		initialRotation = base.transform.eulerAngles;
	}

	private void LateUpdate()
	{
		// LateUpdate runs after other updates have rotated the parent, so this rotation wins each
		// frame.
		base.transform.eulerAngles = initialRotation;
	}
}
