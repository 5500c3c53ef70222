/*
 * Shows the GameManager's coin count each frame as "X" plus the number, so 12 coins reads "X12".
 */
using TMPro;
using UnityEngine;

public class GoldDisplay : MonoBehaviour
{
	public TextMeshProUGUI goldText;
	private GameManagerScript gm;

	private void Start()
	{
		goldText = GetComponent<TextMeshProUGUI>();
		gm = GameObject.Find("GameManager").GetComponent<GameManagerScript>();
	}

	private void Update()
	{
		goldText.text = "X" + gm.coinAmount.ToString();
	}
}
