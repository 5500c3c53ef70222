/*
 * Each frame sets this UI Image's sprite to the player's UseItem itemSprites entry at
 * currentItemIndex.
 */
using UnityEngine;
using UnityEngine.UI;

public class DisplayItemGraphic : MonoBehaviour
{
    public UseItem useItemBehaviour;

    private void Start() {
        useItemBehaviour = GameObject.Find("Player").GetComponent<UseItem>();
    }

    private void Update()
    {
        GetComponent<Image>().sprite = useItemBehaviour.itemSprites[useItemBehaviour.currentItemIndex];
    }
}
