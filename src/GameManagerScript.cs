/*
 * Holds level-wide state: pause state and game speed as statics, the level's name and ID, coin,
 * burger and enemy counts, and a running timer string. It toggles the pause menu with a short
 * cooldown, and its static camera reference lets other code stop the Cinemachine camera from
 * following its target.
 */
using System.Collections;
using Cinemachine;
using UnityEngine;

public class GameManagerScript : MonoBehaviour
{
	public static GameState gameState;
	public string currentLevelName;
	public string levelID;
	private LevelInfo levelInfo;
	public int coinAmount;
	public int burgerAmount;
	public int enemyAmount;
	public string timeAmount;
	public Animator pauseBGAnim;
	public Animator pauseAnim;
	public GUIController pauseController;
	public GUIController levelEndController;
	private GameObject instance;
	private PlayerMovement playerMovement;
	private float rawTime;
	private string convertedTime;
	public static CinemachineVirtualCamera currentCMCamera;
	private float minutes;
	private float seconds;
	private bool canPause = true;
	public static float gameSpeed = 1f;

	/// <summary>
	/// Awake runs before any Start, so the statics and panel references are set before other
	/// scripts read them. Each named object must exist and be active.
	/// </summary>
	private void Awake()
	{
		pauseController = GameObject.Find("PauseMenuPanel").transform.Find("GUIController").GetComponent<GUIController>();
		levelEndController = GameObject.Find("LevelEndPanel").transform.Find("GUIController").GetComponent<GUIController>();
		gameState = GameState.Active;
		pauseController.hasFocus = false;
		levelEndController.hasFocus = false;
		playerMovement = GameObject.Find("Player").GetComponent<PlayerMovement>();
		levelInfo = GameObject.Find("LevelInfo").GetComponent<LevelInfo>();
		currentLevelName = levelInfo.levelName;
		levelID = levelInfo.levelID;
		currentCMCamera = GameObject.Find("CMCam").GetComponent<CinemachineVirtualCamera>();
	}

	/// <summary>
	/// The timer resets rawTime every 60 seconds and adds a minute. After 75 seconds, minutes is 1
	/// and seconds is 15, giving "1:15"; seconds are not zero-padded, so 65 seconds gives "1:5".
	/// </summary>
	private void Update()
	{
		rawTime += Time.deltaTime;
		seconds = (int)rawTime;
		if (rawTime >= 60f)
		{
			minutes += 1f;
			rawTime = 0f;
		}
		convertedTime = minutes + ":" + seconds;
		timeAmount = convertedTime.Replace(".", ":");
	}

	public void TogglePause()
	{
		if (!canPause)
		{
			return;
		}
		// States other than Active and Paused change nothing, but the cooldown still starts.
		switch (gameState)
		{
		case GameState.Active:
			Pause();
			break;
		case GameState.Paused:
			Unpause();
			break;
		}
		StartCoroutine("PauseCooldown");
	}

	private void Pause()
	{
		pauseController.hasFocus = true;
		gameState = GameState.Paused;
		pauseAnim.SetBool("isPaused", true);
		pauseBGAnim.SetBool("isPaused", true);
		// Only the static gameSpeed drops to 0; Time.timeScale is left alone.
		gameSpeed = 0f;
		playerMovement.canMove = false;
	}

	private void Unpause()
	{
		pauseController.hasFocus = false;
		gameState = GameState.Active;
		pauseAnim.SetBool("isPaused", false);
		pauseBGAnim.SetBool("isPaused", false);
		gameSpeed = 1f;
		playerMovement.canMove = true;
	}

	/// <summary>
	/// The 0.3 second lockout stops one held or double press from pausing and unpausing at once.
	/// </summary>
	private IEnumerator PauseCooldown()
	{
		canPause = false;
		yield return new WaitForSeconds(0.3f);
		canPause = true;
	}

	public static void FreezeCamera()
	{
		// Clearing Follow leaves the virtual camera fixed where it is.
		currentCMCamera.GetComponent<CinemachineVirtualCamera>().Follow = null;
	}
}
