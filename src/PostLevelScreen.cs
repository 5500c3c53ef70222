/*
 * Builds the end-of-level stats panel. Start finds each stat panel's text label and its background
 * copy under StatsGrid. PopulateStats fills them as achieved/target from the GameManager and
 * LevelInfo, and CheckForCompletion turns on RainbowText for each met target. DisplayStats only
 * fires the In triggers on the header, stats and options animators. PopulateStats relies on Start
 * having run, since it uses the cached labels and levelInfo.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using System;

public class PostLevelScreen : MonoBehaviour
{
    public string divider = ":";
    private GameObject statsGrid;
    public TextMeshProUGUI coinText;
    public TextMeshProUGUI burgerText;
    public TextMeshProUGUI enemyText;
    public TextMeshProUGUI timeText;

    private TextMeshProUGUI coinBG;
    private TextMeshProUGUI burgerBG;
    private TextMeshProUGUI enemyBG;
    private TextMeshProUGUI timeBG;

    private GameManagerScript gameManager;
    private LevelInfo levelInfo;

    public Animator headerAnim;
    public Animator statAnim;
    public Animator optionAnim;

    private void Start() {
        levelInfo = GameObject.Find("LevelInfo").GetComponent<LevelInfo>();

        statsGrid = GameObject.Find("StatsGrid").gameObject;

        coinText = GetStatText("CoinStatPanel", "StatText");
        burgerText = GetStatText("BurgerStatPanel", "StatText");
        enemyText = GetStatText("EnemyStatPanel", "StatText");
        timeText = GetStatText("TimeStatPanel", "StatText");

        coinBG = GetStatText("CoinStatPanel", "StatTextBG");
        burgerBG = GetStatText("BurgerStatPanel", "StatTextBG");
        enemyBG = GetStatText("EnemyStatPanel", "StatTextBG");
        timeBG = GetStatText("TimeStatPanel", "StatTextBG");
    }

    /// <summary>
    /// Two-level lookup: StatsGrid, then objectName, then secondObjectName.
    /// </summary>
    private TextMeshProUGUI GetStatText(string objectName, string secondObjectName) {
        return statsGrid.transform.Find(objectName).transform.Find(secondObjectName).GetComponent<TextMeshProUGUI>();
    }

    public void PopulateStats() {
        gameManager = GameObject.Find("GameManager").GetComponent<GameManagerScript>();

        LevelStats stats = new LevelStats(gameManager.coinAmount, gameManager.burgerAmount, gameManager.enemyAmount, gameManager.timeAmount, levelInfo);

        // With divider ":", 7 coins and a coinCount of "10", the label reads ":7/10".
        coinText.text = divider + stats.coinAmount.ToString() + "/" + levelInfo.coinCount;
        burgerText.text = divider + stats.burgerAmount.ToString() + "/" + levelInfo.burgerCount;
        enemyText.text = divider + stats.enemyAmount.ToString() + "/" + levelInfo.enemyCount;
        // Every dot in the whole string becomes a colon, so "1.30" against "2.05" shows
        // ":1:30/2:05".
        timeText.text = (divider + stats.timeAmount.ToString() + "/" + levelInfo.timeAmount).Replace(".", ":");

        // The background labels copy the final text so both layers match.
        coinBG.text = coinText.text;
        burgerBG.text = burgerText.text;
        enemyBG.text = enemyText.text;
        timeBG.text = timeText.text;

        CheckForCompletion(stats);
    }

    private void CheckForCompletion(LevelStats stats) {
        // Targets are strings parsed with Convert.ToInt32, so text that is not a whole number
        // makes it throw. Meeting the target counts: 10 against "10" turns rainbow.
        if (stats.coinAmount >= Convert.ToInt32(levelInfo.coinCount)) {
            coinText.GetComponent<RainbowText>().enabled = true;
        } else {
            coinText.GetComponent<RainbowText>().enabled = false;
            // The unmet branch also sets white, so the label's color does not depend on what
            // RainbowText last applied.
            coinText.color = Color.white;
        }

        if (stats.burgerAmount >= Convert.ToInt32(levelInfo.burgerCount)) {
            burgerText.GetComponent<RainbowText>().enabled = true;
        } else {
            burgerText.GetComponent<RainbowText>().enabled = false;
            burgerText.color = Color.white;
        }

        if (stats.enemyAmount >= Convert.ToInt32(levelInfo.enemyCount)) {
            enemyText.GetComponent<RainbowText>().enabled = true;
        } else {
            enemyText.GetComponent<RainbowText>().enabled = false;
            enemyText.color = Color.white;
        }

        // A time only counts as met when both strings parse as minutes and seconds and the achieved
        // time is strictly under the target; any parse failure leaves it white.
        if (TimeSpan.TryParseExact(stats.timeAmount.Replace(":", "."), @"m\.s", null, out TimeSpan level_time)) {
            if (TimeSpan.TryParseExact(levelInfo.timeAmount.Replace(":", "."), @"m\.s", null, out TimeSpan saved_time)) {
                // After colons become dots, "1:30" parses as 1 minute 30 seconds and "2:05" as 2
                // minutes 5 seconds. Since 1:30 is under 2:05, the label turns rainbow; an equal
                // time stays white.
                if (level_time < saved_time) {
                    timeText.GetComponent<RainbowText>().enabled = true;
                    return;
                } else {
                    timeText.GetComponent<RainbowText>().enabled = false;
                    timeText.color = Color.white;
                    return;
                }
            } else {
                timeText.GetComponent<RainbowText>().enabled = false;
                timeText.color = Color.white;
                return;
            }
        } else {
            timeText.GetComponent<RainbowText>().enabled = false;
            timeText.color = Color.white;
            return;
        }
    }

    /// <summary>
    /// Does not call PopulateStats; that has to be run separately.
    /// </summary>
    public void DisplayStats() {
        headerAnim.SetTrigger("In");
        statAnim.SetTrigger("In");
        optionAnim.SetTrigger("In");
    }
}
