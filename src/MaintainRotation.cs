/*
 * Keeps the world rotation this object had at Start, so a parent's rotation does not turn it.
 */
using UnityEngine;

public class MaintainRotation : MonoBehaviour
{
	public Vector3 initialRotation;

	private void Start()
	{
		initialRotation = transform.eulerAngles;
	}

	/// <summary>
	/// LateUpdate runs after all Update calls, so this reset overrides rotations applied earlier in
	/// the frame.
	/// </summary>
	private void LateUpdate()
	{
		transform.eulerAngles = initialRotation;
	}
}
