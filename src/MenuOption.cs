/*
 * Wraps one menu entry's UI object. It colours its optional OptionText child with the "highlight"
 * or "default" colour from a shared dictionary, and shows its Cursor child only while the entry is
 * active.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class MenuOption
{
	public GameObject GUIObject;

	private Dictionary<string, Color> colorConfig;

	private TextMeshProUGUI textComponent;

	private GameObject cursorObject;

	public MenuOption(GameObject obj, Dictionary<string, Color> colorConfig)
	{
		GUIObject = obj;
		this.colorConfig = colorConfig;
		// The text child is optional; without it, only the cursor shows the state.
		if (obj.transform.Find("OptionText") != null)
		{
			textComponent = obj.transform.Find("OptionText").GetComponent<TextMeshProUGUI>();
		}
		if (obj.transform.Find("Cursor").gameObject != null)
		{
			cursorObject = obj.transform.Find("Cursor").gameObject;
		}
		InactiveOption();
	}

	/// <summary>
	/// The dictionary is held by reference, so later changes to it show up at the next refresh.
	/// </summary>
	public void UpdateColorConfig(Dictionary<string, Color> colorConfig)
	{
		this.colorConfig = colorConfig;
	}

	public void ActiveOption()
	{
		if (textComponent != null)
		{
			// The colour dictionary must contain a "highlight" key, just as InactiveOption needs
			// "default".
			textComponent.color = colorConfig["highlight"];
		}
		if (cursorObject != null)
		{
			cursorObject.SetActive(true);
		}
	}

	public void InactiveOption()
	{
		if (textComponent != null)
		{
			textComponent.color = colorConfig["default"];
		}
		if (cursorObject != null)
		{
			cursorObject.SetActive(false);
		}
	}
}
