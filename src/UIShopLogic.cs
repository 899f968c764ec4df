using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// This script is responsible for loading either model data string, or upgrade string, performing logic on tapping buy buttons
/// it takes additional data from its local reference in inspector
/// </summary>
public class UIShopLogic : MonoBehaviour
{
    /// <summary>
    /// All of the necessary values, it holds its own reference but it is set manually
    /// </summary>
    public UIShopValues values;

    /// <summary>
    /// Data is char array, containing value of index 
    /// 0 - model is locked
    /// 1 - model is unlocked but not selected
    /// 2 - model is unlocked and selected
    /// </summary>
    private string shopData;
    /// <summary>
    /// Data is char array, containing value of index, it doesnt have characters, it has int number, but tey are being read as char
    /// 0 - model has lowest upgrade (for example no coin bonus, no shield, no jetpack)
    /// 1 - model has better upgrade (coins have 20% bonus, shield has longer duration, jetpack has longer time and can fly at the end without losing altitude while falling off it
    /// 2 - max upgrade
    /// </summary>
    private string shopDataUpgrade;

    /// <summary>
    /// Updates current upgrade level depending on the index the shop has
    /// </summary>
    void Update()
    {
        // One digit per skin holds that skin's upgrade level, so a level above 9 can not be
        // stored.
        if(shopDataUpgrade!= string.Empty)
        values.currentUpgradeLevel = int.Parse(shopDataUpgrade[values.currentIndex].ToString());
    }

    /// <summary>
    /// On enable, loads the logic, connects update button and the model is active
    /// </summary>
    public void Initialise()
    {
        // Initialise assumes the shop has been built; shopImages must be non-empty.
        values.zeroPos = values.shopImages[0].GetComponent<RectTransform>().position.x;
        CheckShopData();
        CheckShopUpgradeData();
        UpdateShopSkins();
        values.upgradeTargetInterface=values.upgradeTarget.GetComponent<iUpgradeable>();
        // The upgrade value for the selected skin's level is applied as soon as the shop loads.
        values.upgradeTargetInterface.Upgrade(values.upgradeValue[values.currentUpgradeLevel]);
    }

    /// <summary>
    /// Checks store data incoming from player prefs, if it is not in order or is shorter than necessary it adds missing values or rebinds them
    /// </summary>
    private void CheckShopData()
    {
        shopData = SaveManager.ShopData;
        // Short saved data is padded with '0', so new skins start locked while progress already
        // saved is kept.
        if (shopData.Length < values.shopImages.Count)
        {
            List<char> data = new List<char>();
            data.AddRange(shopData.ToCharArray());

            for (int i = data.Count; i < values.shopImages.Count; i++)
            {
                data.Add('0');
            }
            shopData = new string(data.ToArray());

            SaveManager.ShopData = shopData;
        }
        else if(shopData.Length > values.shopImages.Count)
        {
            // Saved data longer than the list resets everything: only skin 0 stays, selected, and
            // all other purchases are lost.
            shopData = "2";    
            for (int i= 1;i < values.shopImages.Count; i++)
            {
                shopData += "0";
            }
            SaveManager.ShopData = shopData;
        }

        // The selected skin is the first '2'; if there is none, skin 0 is made selected.
        values.currentIndex = shopData.IndexOf('2');
        if(values.currentIndex == -1)
        {
            List<char> temp = new List<char>();
            temp.AddRange(shopData.ToCharArray());
            temp[0]= '2';
            shopData = new string(temp.ToArray());
            SaveManager.ShopData = shopData;
            values.currentIndex=0;
        }
    }

    /// <summary>
    /// Similiar to Check shop logic, but it doesnt have values, it uses numbers
    /// </summary>
    private void CheckShopUpgradeData()
    {
        shopDataUpgrade = SaveManager.ShopDataUpgrade;
        if (shopDataUpgrade.Length < values.shopImages.Count)
        {
            List<char> data = new List<char>();
            data.AddRange(shopDataUpgrade.ToCharArray());

            for (int i = data.Count; i < values.shopImages.Count; i++)
            {
                data.Add('0');
            }
            shopDataUpgrade = new string(data.ToArray());

            SaveManager.ShopDataUpgrade = shopDataUpgrade;
        }
        else if (shopDataUpgrade.Length > values.shopImages.Count)
        {
            // Saved data longer than the list is rebuilt with one '0' per skin.
            shopDataUpgrade = "";
            for (int i = 0; i < values.shopImages.Count; i++)
            {
                shopDataUpgrade += "0";
            }
            SaveManager.ShopDataUpgrade = shopDataUpgrade;
        }

        // Reads the upgrade level of the selected skin, so this has to run after CheckShopData has
        // set currentIndex.
        values.currentUpgradeLevel = int.Parse(shopDataUpgrade[values.currentIndex].ToString());
    }

    /// <summary>
    /// Updates images color, transform. Triggers particle and sounds as well
    /// </summary>
    private void UpdateShopSkins()
    {
        foreach (UIShopPrefab sprite in values.shopImages)
        {
            sprite.UpdateSkins(shopData);
        }
    }

    /// <summary>
    /// Tapping is triggered by buy current model button in the skin store or upgrade button in upgrade store
    /// </summary>
    public void BuySelectedSkin()
    {
        // The price check and the deduction use the same price, so coins never go below zero here.
        if (SaveManager.Coins >= values.shopImages[values.currentIndex].price)
        {
            SaveManager.Coins -= values.shopImages[values.currentIndex].price;
            values.uiManager.UpdateValues();
            char[] temp = shopData.ToCharArray();
            // A bought skin is marked unlocked but not selected; choosing it is a separate step.
            temp[values.currentIndex] = '1';
            shopData = new string(temp);
            SaveManager.ShopData = shopData;
            if (values.shopParticle)
            {
                values.shopParticle.Play();
            }
            UpdateShopSkins();
            if (values.buyClip != null)
            {
                values.buyClip.PlayClip();
            }

            // Starts at -1 so the default skin is left out; e.g. "2110" posts 2.
            int count = -1;
            for (int i = 0; i < shopData.Length; i++)
            {
                if (shopData[i] != '0')
                {
                    count++;
                }
            }

            PlatformIntegration.PlatformManager.PostAchievement( PlatformIntegration.AchievementType.CharacterUnlock,count);
        }
        else
        {
            if(values.refuseClip != null)
            {
                values.refuseClip.PlayClip();
            }
        }
    }

    /// <summary>
    /// Buys or unlocks upgrade to higher level
    /// </summary>
    public void UpdateSelectedSkin()
    {
        // currentUpgradeLevel has to be below upgradePrices.Length, or the price lookup throws.
        if (SaveManager.Coins >= values.upgradePrices[values.currentUpgradeLevel])
        {
            SaveManager.Coins -= values.upgradePrices[values.currentUpgradeLevel];
            values.uiManager.UpdateValues();
            char[] temp = shopDataUpgrade.ToCharArray();
            values.currentUpgradeLevel++;
            // Only the first digit of the new level is kept, so levels of 10 and up are stored
            // wrong.
            temp[values.currentIndex] = values.currentUpgradeLevel.ToString()[0];
            shopDataUpgrade = new string(temp);
            SaveManager.ShopDataUpgrade = shopDataUpgrade;
            if (values.upgradeClip != null)
            {
                values.upgradeClip.PlayClip();
            }
        }
        else
        {
            if (values.refuseClip != null)
            {
                values.refuseClip.PlayClip();
            }
        }
    }
    
    /// <summary>
    /// Selects specific skin triggered by swipe or swipe buttons
    /// </summary>
    public void SelectSkin()
    {
        if (values.shopImages[values.currentIndex].IsUnlocked())
        {
            char[] temp = shopData.ToCharArray();
            // The old selection goes back to plain unlocked before the new one is marked, so only
            // one '2' is left; selecting the skin already selected leaves it selected.
            temp[shopData.IndexOf('2')] = '1';
            temp[values.currentIndex] = '2';
            shopData = new string(temp);
            SaveManager.ShopData = shopData;
            if (values.skinManager)
            {
                values.skinManager.UpdateSkin();
            }
            if(values.upgradeTargetInterface != null)
            {
                // Uses the level of the skin now shown, which Update keeps in step with
                // currentIndex.
                values.upgradeTargetInterface.Upgrade(values.upgradeValue[values.currentUpgradeLevel]);
            }

            int count = -1;
            for (int i = 0; i < shopData.Length; i++)
            {
                if (shopData[i] != '0')
                {
                    count++;
                }
            }

            PlatformIntegration.PlatformManager.PostAchievement(PlatformIntegration.AchievementType.CharacterUnlock, count);
        }
    }
}
