using UnityEngine;

/// <summary>
/// One skin on offer; the shop builder makes a shop element from each of these.
/// </summary>
public class UIShopItem : MonoBehaviour
{
    public int skinId;
    public int skinPrice;
    public Sprite shopSprite;
    public Sprite lockedSprite;
}
