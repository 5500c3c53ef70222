/*
 * An enemy that surfaces while its PlayerChecker child reports something in range and goes back
 * down when it does not. Each change plays a sound, sets Visible on the sprite animator, and turns
 * the circle hit box on or off. The state checks make Emerge and Hide run only on a change, not on
 * every frame.
 */
using UnityEngine;

public class WhopperBehaviour : MonoBehaviour
{
    public State enemyState;
    public RadialTagChecker playerCheck;
    public bool playerInRange;
    Animator spriteAnim;

    public AudioClip revealSound;
    public AudioClip hideSound;

    public CircleCollider2D hitBox;

    // Start is called before the first frame update
    void Start()
    {
        hitBox = GetComponent<CircleCollider2D>();
        // The collider stays off while the enemy is Underground and is switched on only by Emerge.
        hitBox.enabled = false;
        enemyState = State.Underground;
        playerCheck = transform.Find("PlayerChecker").GetComponent<RadialTagChecker>();
        spriteAnim = transform.Find("Sprite").GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        // This value comes from the checker's own Update, which may run before or after this one
        // in the same frame.
        playerInRange = playerCheck.inRange;
        if (playerInRange)
        {
            if (enemyState == State.Underground)
            {
                Emerge();
            }
        }
        else
        {
            if (enemyState == State.Aboveground)
            {
                Hide();
            }
        }
    }

    void Emerge()
    {
        AudioSource.PlayClipAtPoint(revealSound, this.transform.position, 1);
        enemyState = State.Aboveground;
        spriteAnim.SetBool("Visible", true);
        hitBox.enabled = true;
    }
    void Hide()
    {
        AudioSource.PlayClipAtPoint(hideSound, this.transform.position, 1);
        enemyState = State.Underground;
        spriteAnim.SetBool("Visible", false);
        hitBox.enabled = false;
    }

}
