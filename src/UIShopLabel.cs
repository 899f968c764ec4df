using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Helping script that changes label depending on the state the model is in
/// </summary>
public class UIShopLabel : MonoBehaviour
{
    /// <summary>
    /// Store can have prices for unlocking items or pricing for acquiring upgrades that increase stats
    /// </summary>
    public enum LabelType { SkinPrice,UpgradePrice}

    /// <summary>
    /// Set which type of store label will be changed
    /// </summary>
    public LabelType type;
    /// <summary>
    /// Connection to shop currently selected model and its upgrade level
    /// </summary>
    public UIShopValues values;
    /// <summary>
    /// Text that indicates the price of the item or upgrade, label type changes what data it consumes
    /// </summary>
    public Text label;

    void Update()
    {
        // A skin that is already unlocked shows no price.
        if (type == LabelType.SkinPrice)
        {
            if (!values.shopImages[values.currentIndex].IsUnlocked())
            {
                label.text = values.shopImages[values.currentIndex].price.ToString();
            }
            else
            {
                label.text = string.Empty;
            }
        }
        else
        {
            // Past the last upgrade level the label is left empty, which marks the upgrade as
            // maxed.
            if(values.currentUpgradeLevel < values.upgradePrices.Length)
            {
                label.text = values.upgradePrices[values.currentUpgradeLevel].ToString();
            }
            else
            {
                label.text = string.Empty;
            }
        }
    }
}
