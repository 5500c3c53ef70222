/*
 * Shows the level name from LevelInfo on its Text child and holds the player still for displayTime
 * seconds. It then triggers the screen wipe's Unfill, hides the text and lets the player move
 * again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class DisplayLevelTitle : MonoBehaviour
{
    public Animator textAnim;
    public Animator bgAnim;
    public float displayTime;

    private PlayerMovement playerMovement;

    private LevelInfo levelInfo;

    private TextMeshProUGUI nameText;

    private void Start() {
        playerMovement = GameObject.Find("Player").GetComponent<PlayerMovement>();
        textAnim = transform.Find("Text").GetComponent<Animator>();
        bgAnim = GameObject.Find("ScreenWipe").transform.Find("WipeImage").GetComponent<Animator>();
        StartCoroutine("Hide");
        // Hide re-enables movement after its wait, whatever canMove was set to in between.
        playerMovement.canMove = false;

        levelInfo = GameObject.Find("LevelInfo").GetComponent<LevelInfo>();
        nameText = transform.Find("Text").GetComponent<TextMeshProUGUI>();
        nameText.text = levelInfo.levelName;
    }

    IEnumerator Hide() {
        yield return new WaitForSeconds(displayTime);
        bgAnim.SetTrigger("Unfill");
        textAnim.SetTrigger("Hide");
        playerMovement.canMove = true;
    }
}
