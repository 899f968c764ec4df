using UnityEngine;
using UnityEngine.UI;
//This script can be found in every single cosmetic slave in the UI shop within the UIShopMovement sliding menu
//It determines if it can be deployed to battle, how it looks, how much does it cost and what is its skin ID (which has to be set manually in the inspector)
public class UIShopPrefab : MonoBehaviour
{
    public RectTransform rectTransform;
    public Image skinImage;
    public int skinID;
    public int price;
    public Sprite unlockedSprite;
    public Sprite lockedSprite;
    private bool isUnlocked;
    //Changes the image depending on whether it has been unlocked or not
    public void UpdateSkins(string shopData)
    {
        // skinID indexes one character of shopData, so the string must be longer than skinID. Both
        // '1' and '2' count as unlocked.
        isUnlocked = shopData[skinID] == '1' || shopData[skinID] == '2';
        if(isUnlocked)
        {
            //Unlocked
            skinImage.sprite = unlockedSprite;
        }
        else
        {
            //Locked
            skinImage.sprite = lockedSprite;
        }
    }
    //Boolean is used to determine if it can be deployed
    public bool IsUnlocked() { return isUnlocked; }
}
