using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// Swaps the button sprite and picks which events to fire, depending on whether the shown skin is
/// unlocked.
/// </summary>
public class UIShopButton : MonoBehaviour
{
    public UIShopValues values;
    /// <summary>
    /// Image that is being changed, currently it consists of two sprites that are swapping, but it serves as a template for more elements
    /// </summary>
    public Image buttonImage;
    /// <summary>
    /// Hold sprite of the lock
    /// </summary>
    public Sprite unlockedSprite;
    /// <summary>
    /// Hold sprite of the empty space
    /// </summary>
    public Sprite lockedSprite;
    /// <summary>
    /// These events are called when model is locked, example buy model and show equip when model is bought
    /// </summary>
    public UnityEvent lockedEvents;
    /// <summary>
    /// Events called when item is unlocked
    /// </summary>
    public UnityEvent unlockedEvents;

    void Update()
    {
        // currentIndex has to be a valid entry in shopImages, or this throws every frame.
        if (values.shopImages[values.currentIndex].IsUnlocked())
        {
            buttonImage.sprite = unlockedSprite;
        }
        else
        {
            buttonImage.sprite = lockedSprite;
        }     
    }

    /// <summary>
    /// TIggered in inspector
    /// </summary>
    public void TriggerButton()
    {
        if (values.shopImages[values.currentIndex].IsUnlocked())
        {
            unlockedEvents.Invoke();
        }
        else
        {
            lockedEvents.Invoke();
        }
    }
}
