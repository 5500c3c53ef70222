/*
 * Handles a pickaxe. Each frame it turns an aim arrow to match vertical input and the player's
 * facing. When CheckForHit is called, every pick collider that overlaps the dig layer schedules,
 * after 0.2 seconds, a break sound, particles and the erasing of the tile under it in the diggable
 * tilemap.
 */
using System.Collections;
using CreativeSpore.SuperTilemapEditor;
using UnityEngine;

public class PickaxeBehaviour : MonoBehaviour
{
	public GameObject[] pickColliders;
	public LayerMask layerToDig;
	public bool checkForHit;
	public float radius;
	public STETilemap diggableTilemap;
	public uint digBrushID;
	public GameObject arrowCursorHolder;
	public float zRotation;
	private float moveY;
	public PlayerMovement playerMovement;
	public AudioClip[] breakSounds;
	private int randNum;
	public GameObject hitParticles;

	private void Start()
	{
		playerMovement = GameObject.Find("Player").GetComponent<PlayerMovement>();
	}

	private void Update()
	{
		// GetAxisRaw gives -1, 0 or 1 on digital input, so the arrow snaps to -90, 0 or 90
		// degrees.
		moveY = Input.GetAxisRaw("Vertical");
		if (playerMovement.facingRight)
		{
			if (moveY > 0f)
			{
				// Facing right, up aims at +90 degrees and down at -90; facing left, the signs are
				// swapped.
				arrowCursorHolder.transform.eulerAngles = new Vector3(0f, 0f, moveY * 90f);
			}
			if (moveY == 0f)
			{
				arrowCursorHolder.transform.eulerAngles = new Vector3(0f, 0f, 0f);
			}
			if (moveY < 0f)
			{
				// -moveY is positive here, so the result is -90 for moveY -1.
				arrowCursorHolder.transform.eulerAngles = new Vector3(0f, 0f, -moveY * -90f);
			}
		}
		else
		{
			if (moveY > 0f)
			{
				arrowCursorHolder.transform.eulerAngles = new Vector3(0f, 0f, moveY * -90f);
			}
			if (moveY == 0f)
			{
				arrowCursorHolder.transform.eulerAngles = new Vector3(0f, 0f, 0f);
			}
			if (moveY < 0f)
			{
				arrowCursorHolder.transform.eulerAngles = new Vector3(0f, 0f, -moveY * 90f);
			}
		}
	}

	public void CheckForHit()
	{
		// Each collider is tested on its own, so two colliders over the same tile each schedule a
		// break.
		foreach (GameObject pickCollider in pickColliders)
		{
			if (Physics2D.OverlapCircle(pickCollider.transform.position, radius, layerToDig) != null)
			{
				Debug.Log("Hit diggable ground");
				DestroyBlock(pickCollider.transform.position);
			}
			else
			{
				Debug.Log("Did not hit diggable ground");
			}
		}
	}

	private void DestroyBlock(Vector3 pos)
	{
		StartCoroutine(Delay(pos));
	}

	/// <summary>
	/// The 0.2 second delay comes before the break sound, particles and erase.
	/// </summary>
	private IEnumerator Delay(Vector3 pos)
	{
		yield return new WaitForSeconds(0.2f);
		// breakSounds must not be empty; the exclusive upper bound keeps the index in range.
		randNum = Random.Range(0, breakSounds.Length);
		AudioSource.PlayClipAtPoint(breakSounds[randNum], transform.position, 1f);
		Instantiate(hitParticles, TilemapUtils.GetTileCenterPosition(diggableTilemap, pos), Quaternion.identity);
		// The position snaps to the tile centre before erasing, and the mesh is rebuilt at once so
		// the hole shows this frame.
		diggableTilemap.Erase(TilemapUtils.GetTileCenterPosition(diggableTilemap, pos));
		diggableTilemap.UpdateMeshImmediate();
	}

	private void OnDrawGizmos()
	{
		Gizmos.color = Color.red;
		foreach (GameObject pickCollider in pickColliders)
		{
			Gizmos.DrawWireSphere(pickCollider.transform.position, radius);
		}
	}
}
