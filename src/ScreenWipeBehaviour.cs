/*
 * Static helpers that fire the Fill or Unfill trigger on the first Animator found on the object
 * named ScreenWipe or its children.
 */
using UnityEngine;

public class ScreenWipeBehaviour : MonoBehaviour
{
    public static void Unfill() {
        GameObject.Find("ScreenWipe").GetComponentInChildren<Animator>().SetTrigger("Unfill");
    }

    public static void Fill() {
        GameObject.Find("ScreenWipe").GetComponentInChildren<Animator>().SetTrigger("Fill");
    }

    
}
