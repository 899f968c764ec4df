using UnityEngine;
using UnityEngine.UI;
//This script is used to change the upgrade indications depending on the upgrade level in the UI Shop
public class UIShopUpgradeIndicator : MonoBehaviour
{
    public UIShopValues values;
    public Image image;
    public Sprite unlockedSprite;
    public Sprite lockedSprite;
    public int unlockAfter;
    private void Update()
    {
        // This is polled every frame. With unlockAfter 2, it lights at levels 2 and above.
        if (values.currentUpgradeLevel >= unlockAfter)
        {
            image.sprite = unlockedSprite;
        }
        else
        {
            image.sprite = lockedSprite;
        }
    }
}
