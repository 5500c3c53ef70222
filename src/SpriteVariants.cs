/*
 * Sets the SpriteRenderer's sprite to spriteVariants[spriteIndex] when RefreshSprite is run from
 * the component's context menu, including in edit mode.
 */
using UnityEngine;

[ExecuteInEditMode]
public class SpriteVariants : MonoBehaviour
{
    public Sprite[] spriteVariants;
    public int spriteIndex;

    [ContextMenu("RefreshSprite")]

    public void RefreshSprite()
    {
        GetComponent<SpriteRenderer>().sprite = spriteVariants[spriteIndex];
    }
}
