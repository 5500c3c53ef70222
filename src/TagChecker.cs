/*
 * Tracks whether a collider tagged tagToCheck is inside this object's trigger: enter and stay set
 * inRange, exit clears it. If one of several tagged colliders leaves, stay sets the flag again on
 * the next physics step.
 */
using UnityEngine;

public class TagChecker : MonoBehaviour
{
    public bool inRange;
    public string tagToCheck;

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag(tagToCheck))
        {
            inRange = true;
        }
    }

    private void OnTriggerStay2D(Collider2D other)
    {
        if (other.CompareTag(tagToCheck))
        {
            inRange = true;
        }
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.CompareTag(tagToCheck))
        {
            inRange = false;
        }
    }
}
