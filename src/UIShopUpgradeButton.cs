using UnityEngine;
using UnityEngine.UI;
//This script is mainly used throughout the UI Shop and mostly takes care of its button's appearance based on how many times can it be upgraded (change appearance after it is maxed)
public class UIShopUpgradeButton : MonoBehaviour
{
    public UIShopValues values;
    public UIShopLogic shopLogic;
    public int maxUpgrades;
    public Image image;
    public Sprite normalSprite;
    public Sprite maxedSprite;
    private void Update()
    {
        // Refreshed every frame because the level lives in shared values that other scripts
        // change.
        UpdateButton();
    }
    public void UpgradeSelected() 
    {
        if (values.currentUpgradeLevel < maxUpgrades)
        {
            shopLogic.UpdateSelectedSkin();
            UpdateButton();
        }
    }
    //Change the sprite once it has been maxed
    private void UpdateButton()
    {
        // The button shows the maxed sprite only when the level equals maxUpgrades exactly.
        if (values.currentUpgradeLevel == maxUpgrades)
        {
            image.sprite = maxedSprite;
        }
        else
        {
            image.sprite = normalSprite;
        }
    }
}
