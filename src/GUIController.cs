using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds the Menu of one panel from its option objects; Horizontal moves the cursor while the panel
/// has focus and is active.
/// </summary>
public class GUIController : MonoBehaviour
{
    public bool hasFocus = true;
    public bool isActive = true;
    public List<GameObject> optionObjects;
    public Color highlightColor;
    public Color defaultColor;
    public AudioClip nextSound;
    public AudioClip prevSound;
    public Menu menu;

    private void Start() {
        Dictionary<string, Color> colorConfig = new Dictionary<string, Color> { { "highlight", highlightColor }, { "default", defaultColor } };
        Dictionary<string, AudioClip> soundConfig = new Dictionary<string, AudioClip> { { "next", nextSound }, { "prev", prevSound } };
        menu = new Menu(optionObjects, colorConfig, soundConfig, 0);
    }

    private void Update()
    {
        if (hasFocus && isActive && Input.GetButtonDown("Horizontal")) {
            menu.MoveCursor(Input.GetAxisRaw("Horizontal") > 0 ? "right" : "left");
        }
    }

    /// <summary>
    /// Null while the panel lacks focus or is inactive.
    /// </summary>
    public int? GetCurrentIndex() {
        if (hasFocus && isActive) {
            return menu.optIndex;
        }
        return null;
    }
}
