/// <summary>
/// Four item kinds, in the same order Props lists UseItem.itemSprites.
/// </summary>
public enum CurrentItem
{
    Boomerang,
    Bomb,
    Bat,
    Pickaxe
}
