/*
 * Ends the level when the player enters the trigger. It covers the screen with a wipe and freezes
 * the player. One second later it shows the post-level panel, fills in the stats, uncovers the
 * screen and gives the panel input focus.
 */
using System.Collections;
using UnityEngine;

public class ExitDoor : MonoBehaviour
{
	private bool triggered;
	public Animator screenWiper;
	private GameObject player;
	private PlayerMovement playerMove;
	public GameObject postLevelPanel;
	public GUIController levelEndGUI;
	private LevelEndController levelEndController;

	private void Start()
	{
		// GameObject.Find returns only active objects, so Player, ScreenWipe, LevelEndPanel and
		// ContinueController must all be active when Start runs.
		player = GameObject.Find("Player").gameObject;
		playerMove = player.GetComponent<PlayerMovement>();
		screenWiper = GameObject.Find("ScreenWipe").transform.Find("WipeImage").GetComponent<Animator>();
		postLevelPanel = GameObject.Find("LevelEndPanel").gameObject;
		levelEndController = GameObject.Find("ContinueController").GetComponent<LevelEndController>();
	}

	private void OnTriggerEnter2D(Collider2D other)
	{
		// The triggered flag makes the level end only once, even if the player enters again.
		if (other.CompareTag("Player") && !triggered)
		{
			EndLevel();
		}
	}

	private void EndLevel()
	{
		triggered = true;
		screenWiper.SetTrigger("Fill");
		StartCoroutine("Wait");
		playerMove.canMove = false;
		playerMove.GetComponent<UseItem>().canUseItem = false;
		// Zeroing velocity and the walking animation leaves the player standing still under the
		// wipe, not sliding.
		playerMove.rb.velocity = Vector2.zero;
		playerMove.spriteAnim.SetBool("Walking", false);
	}

	private void ActivateEndPanel()
	{
		levelEndController.isActive = true;
		levelEndGUI = postLevelPanel.transform.Find("GUIController").GetComponent<GUIController>();
		GameObject.Find("LevelEndBG").GetComponent<Animator>().SetBool("isActive", true);
		levelEndGUI.hasFocus = true;
		postLevelPanel.GetComponent<PostLevelScreen>().DisplayStats();
	}

	private IEnumerator Wait()
	{
		yield return new WaitForSeconds(1f);
		postLevelPanel.SetActive(true);
		// The stats are filled in before ActivateEndPanel calls DisplayStats.
		postLevelPanel.GetComponent<PostLevelScreen>().PopulateStats();
		screenWiper.SetTrigger("Unfill");
		ActivateEndPanel();
	}
}
