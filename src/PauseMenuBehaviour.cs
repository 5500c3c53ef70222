/*
 * Start and Update are empty, so attaching this has no effect.
 */
using UnityEngine;

public class PauseMenuBehaviour : MonoBehaviour
{
    private void Start() {
        
    }

    private void Update()
    {
        
    }
}
