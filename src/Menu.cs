/*
 * Wraps a list of UI objects as a cyclic menu with one highlighted option. Moving left or right
 * plays a sound from soundConfig and wraps the index at both ends. Each move then highlights the
 * chosen option with the "highlight" colour and sets the rest to "default".
 */
using System.Collections.Generic;
using UnityEngine;

public class Menu
{
	public List<MenuOption> options = new List<MenuOption>();

	public Dictionary<string, Color> colorConfig;

	public Dictionary<string, AudioClip> soundConfig;

	public int optIndex;

	/// <summary>
	/// initialPos must be a valid index into objs, so an empty list throws here. MenuOption
	/// constructors leave every option inactive before the initial one is highlighted.
	/// </summary>
	public Menu(List<GameObject> objs, Dictionary<string, Color> colorConfig, Dictionary<string, AudioClip> soundConfig, int initialPos)
	{
		this.colorConfig = colorConfig;
		this.soundConfig = soundConfig;
		optIndex = initialPos;
		for (int i = 0; i < objs.Count; i++)
		{
			options.Add(new MenuOption(objs[i], colorConfig));
		}
		options[initialPos].ActiveOption();
	}

	public void MoveCursor(string direction)
	{
		switch (direction)
		{
		case "right":
			// The sound plays at the player if there is one, and otherwise at the main camera, as
			// on a menu screen.
			if (GameObject.Find("Player") != null)
			{
				AudioSource.PlayClipAtPoint(soundConfig["next"], GameObject.Find("Player").transform.position);
			}
			else
			{
				AudioSource.PlayClipAtPoint(soundConfig["next"], Camera.main.transform.position);
			}
			optIndex = NextIndex();
			break;
		case "left":
			if (GameObject.Find("Player") != null)
			{
				AudioSource.PlayClipAtPoint(soundConfig["prev"], GameObject.Find("Player").transform.position);
			}
			else
			{
				AudioSource.PlayClipAtPoint(soundConfig["prev"], Camera.main.transform.position);
			}
			optIndex = PrevIndex();
			break;
		}
		// Any other direction string moves nothing but still refreshes the highlight.
		RefreshOptions();
	}

	public void UpdateColorConfig(Dictionary<string, Color> colorConfig)
	{
		for (int i = 0; i < options.Count; i++)
		{
			options[i].UpdateColorConfig(colorConfig);
			RefreshOptions();
		}
	}

	private int NextIndex()
	{
		// With 3 options, index 2 wraps to 0.
		return (optIndex + 1) % options.Count;
	}

	private int PrevIndex()
	{
		// Adding Count keeps the value non-negative before the modulo: from index 0 with 3
		// options, (0 - 1 + 3) % 3 = 2.
		return (optIndex - 1 + options.Count) % options.Count;
	}

	private void RefreshOptions()
	{
		options[optIndex].ActiveOption();
		for (int i = 0; i < options.Count; i++)
		{
			if (i != optIndex)
			{
				options[i].InactiveOption();
			}
		}
	}
}
