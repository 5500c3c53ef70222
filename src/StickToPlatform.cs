/*
 * Has only empty Start and Update methods, so attaching it changes nothing.
 */
using UnityEngine;

public class StickToPlatform : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
