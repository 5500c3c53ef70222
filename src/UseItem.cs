/*
 * Maps currentItemIndex to a CurrentItem each frame and, while the game is not paused and
 * canUseItem is set, uses that item when Fire is pressed. The boomerang allows only one in flight.
 * The pickaxe shows its sprite, triggers a swing, asks PickaxeBehaviour to check for a hit, and
 * hides the sprite 0.75 seconds later. The bat calls PlayerMovement.Attack, and the bomb does
 * nothing. The arrow cursor is shown only while the pickaxe is selected.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UseItem : MonoBehaviour
{
    public CurrentItem currentItem;

    int randNum;
    public bool canUseItem;
    /// <summary>
    /// A single cooldown flag is shared by the boomerang and the pickaxe, so using one blocks the
    /// other until its time ends.
    /// </summary>
    bool onCooldown;
    public float pickCooldown;
    public float boomerangCooldown;
    public GameObject boomerangPrefab;
    GameObject createdBoomerang;

    public AudioClip[] boomerangSounds;
    public AudioClip[] pickaxeSounds;

    public GameObject boomerangSpot;
    public GameObject pickaxeSpot;
    public GameObject arrowCursor;

    /// <summary>
    /// Values outside 0 to 3 leave currentItem at its previous value.
    /// </summary>
    public int currentItemIndex;

    public Sprite[] itemSprites;

    PickaxeBehaviour pickaxeBehaviour;
    Animator spriteAnim;
    Animator pickAnim;

    bool isPaused;

    // Start is called before the first frame update
    void Start()
    {
        spriteAnim = transform.Find("SpriteHolder").transform.Find("Sprite").GetComponent<Animator>();
        boomerangSpot = transform.Find("BoomerangSpot").gameObject;
        pickaxeSpot = transform.Find("PickaxeSpot").gameObject;
        pickAnim = pickaxeSpot.transform.Find("Sprite").GetComponent<Animator>();
        // The pickaxe sprite stays hidden except during a swing, when UsePickaxe shows it and
        // HidePick hides it again.
        pickAnim.gameObject.SetActive(false);
        pickaxeBehaviour = pickaxeSpot.GetComponent<PickaxeBehaviour>();
        arrowCursor = transform.Find("ArrowCursorHolder").gameObject;
        currentItemIndex = 0;
    }

    // Update is called once per frame
    void Update()
    {
        switch (currentItemIndex)
        {
            case 0:
                currentItem = CurrentItem.Boomerang;
                break;
            case 1:
                currentItem = CurrentItem.Bomb;
                break;
            case 2:
                currentItem = CurrentItem.Bat;
                break;
            case 3:
                currentItem = CurrentItem.Pickaxe;
                break;
        }

        if (GameManagerScript.gameState == GameState.Paused)
        {
            isPaused = true;
        } else
        {
            isPaused = false;
        }

        if (isPaused == false)
        {
            if (currentItem == CurrentItem.Pickaxe)
            {
                arrowCursor.SetActive(true);
            }
            else
            {
                arrowCursor.SetActive(false);
            }

            if (Input.GetButtonDown("Fire") && canUseItem)
            {
                switch (currentItem)
                {
                    case CurrentItem.Bomb:
                        break;
                    case CurrentItem.Boomerang:
                        UseBoomerang();
                        break;
                    case CurrentItem.Pickaxe:
                        UsePickaxe();
                        break;
                    case CurrentItem.Bat:
                        UseBat();
                        break;
                }
            }
        }



    }

    void UseBoomerang()
    {
        // A boomerang that has been destroyed compares equal to null under Unity's object
        // equality, so a new throw becomes possible once the previous one is gone.
        if (createdBoomerang == null && onCooldown == false)
        {
            spriteAnim.SetTrigger("Throw");

            randNum = Random.Range(0, boomerangSounds.Length);
            AudioSource.PlayClipAtPoint(boomerangSounds[randNum], this.transform.position, 1);

            StartCoroutine(ItemCooldown(boomerangCooldown));
            createdBoomerang = Instantiate(boomerangPrefab, boomerangSpot.transform.position, Quaternion.identity);
            // The facing is copied once at throw time; turning afterwards does not affect the
            // thrown boomerang.
            createdBoomerang.GetComponent<BoomerangBehaviour>().playerFaceRight = GetComponent<PlayerMovement>().facingRight;
        }
    }

    void UseBat()
    {
        // The bat is governed by PlayerMovement's canAttack, not by the shared onCooldown.
        if (GetComponent<PlayerMovement>().canAttack)
        {
            GetComponent<PlayerMovement>().Attack();
        }
    }

    void UsePickaxe()
    {
        if (onCooldown == false)
        {
            randNum = Random.Range(0, pickaxeSounds.Length);
            AudioSource.PlayClipAtPoint(pickaxeSounds[randNum], this.transform.position, 1);
            // Stopping the earlier HidePick first means a second swing within 0.75 seconds is not
            // hidden by the first swing's timer.
            StopCoroutine("HidePick");
            pickAnim.gameObject.SetActive(true);
            StartCoroutine(ItemCooldown(pickCooldown));
            pickAnim.SetTrigger("Swing");
            // The hit check runs in the same frame as the Swing trigger, not at a point in the
            // animation.
            pickaxeBehaviour.CheckForHit();
            StartCoroutine("HidePick");
        }
    }

    IEnumerator ItemCooldown(float cooldown)
    {
        onCooldown = true;
        yield return new WaitForSeconds(cooldown);
        onCooldown = false;
    }

    IEnumerator HidePick()
    {
        yield return new WaitForSeconds(0.75f);
        pickAnim.gameObject.SetActive(false);
    }
}
