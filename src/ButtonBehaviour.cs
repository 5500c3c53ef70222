/*
 * A one-shot button. The first collider with tagToCheck sets activated, fires the Sprite child's
 * Press animation trigger and invokes eventToTrigger; later entries do nothing.
 */
using UnityEngine;
using UnityEngine.Events;

public class ButtonBehaviour : MonoBehaviour
{
    public UnityEvent eventToTrigger;
    public string tagToCheck;
    public bool activated;
    private Animator spriteAnim;

    private void Start() {
        spriteAnim = transform.Find("Sprite").GetComponent<Animator>();
    }

    private void OnTriggerEnter2D(Collider2D other) {
        if (other.CompareTag(tagToCheck)) {
            if (!activated) {
                Activate();
            }
            
        }
    }

    void Activate() {
        activated = true;
        spriteAnim.SetTrigger("Press");
        eventToTrigger.Invoke();
    }
}
