/*
 * Handles confirmation on the title menu. While active, and while the GUIController reports a
 * selection, Fire plays confirmSound at the camera and acts on the index. Index 0 hides the title,
 * disables the menu, shows the map panel and map, and deactivates this controller; index 2 quits;
 * any other index only plays the sound.
 */
using UnityEngine;

public class TitleController : MonoBehaviour
{
    public GUIController guiController;
    public Animator titleAnim;
    public Animator mapAnim;
    public Animator mapPanelAnim;
    public AudioClip confirmSound;
    public Animator wipeAnim;
    public bool isActive = true;

    // Start is called before the first frame update
    void Start()
    {
        wipeAnim.SetTrigger("Unfill");
    }

    // Update is called once per frame
    void Update()
    {
        // A null index means nothing is selected, and input is then ignored.
        int? currentIndex = guiController.GetCurrentIndex();
        if (isActive && currentIndex != null)
        {
            if (Input.GetButtonDown("Fire"))
            {
                AudioSource.PlayClipAtPoint(confirmSound, Camera.main.transform.position, 1);
                switch (currentIndex)
                {
                    case 0:
                        titleAnim.SetBool("OnScreen", false);
                        guiController.isActive = false;
                        // Each object is activated before its bool is set, so its animator is
                        // running when the parameter changes.
                        mapPanelAnim.gameObject.SetActive(true);
                        mapPanelAnim.SetBool("OnScreen", true);
                        mapAnim.gameObject.SetActive(true);
                        mapAnim.SetBool("OnScreen", true);
                        // With this flag false, later Fire presses do nothing on this controller.
                        isActive = false;
                        break;
                    case 2:
                        // Application.Quit has no effect when running inside the editor.
                        Application.Quit();
                        break;
                }
            }

        }
    }
}
