/*
 * Builds a horizontally scrolling shop on this object. It adds a CanvasRenderer, a ScrollRect with
 * a child content object, an Image and a Mask. It then spawns one prefab per item, sorted by skin
 * id, and finally attaches movement and logic components that are given the same shopValues. Every
 * added component and object is recorded in shopValues, so RemoveShop can remove the previous
 * build before each rebuild. GenerateShopElements must run after AddScrollRect, because it fills
 * shopValues.container.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Server as a generic shop builder, used for two different types of stores in the game
/// </summary>
public class UIShopBuilder : MonoBehaviour
{
    /// <summary>
    /// Data serve as a container necessary to successfully generate a shop
    /// </summary>
    public UIShopValues shopValues;

    /// <summary>
    /// Horizontal
    /// </summary>
    public void BuildHorizontalShop()
    {
        // Clearing the earlier build first keeps repeated builds from stacking duplicate
        // components.
        RemoveShop();
        shopValues.addedObjects = new List<GameObject>();
        shopValues.addedComponents = new List<Component>();
        // Image needs a CanvasRenderer, so it is recorded first and destroyed last by the reversed
        // teardown.
        shopValues.addedComponents.Add(gameObject.AddComponent<CanvasRenderer>());

        AddScrollRect();
        AddImage();
        AddMask();
        GenerateShopElements();
        AddShopMovement();
        AddShopLogic();
    }

    /// <summary>
    /// Removes Building Block elements and all of the added components
    /// </summary>
    public void RemoveShop()
    {
        // The Count reads below require addedComponents and addedObjects to be non-null.
        shopValues.shopImages = null;
        shopValues.container = null;
        shopValues.currentIndex = 0;

        if (shopValues.addedComponents.Count > 0)
        {
            // Reverse works in place and destroys the newest components first, so dependents go
            // before the components they rely on.
            shopValues.addedComponents.Reverse();
            foreach (var component in shopValues.addedComponents)
            {
                DestroyImmediate(component);
            }
        }

        if (shopValues.addedObjects.Count > 0)
        {
            foreach (var go in shopValues.addedObjects)
            {
                DestroyImmediate(go);
            }
        }
    }

    /// <summary>
    /// Scroll rect only disables vertical scrolling, sets inertia
    /// </summary>
    private void AddScrollRect()
    {
        GameObject move = new GameObject("Movable");
        shopValues.addedObjects.Add(move);
        // Parenting with worldPositionStays false keeps the new rect's local values relative to
        // this object.
        move.AddComponent<RectTransform>().SetParent(GetComponent<RectTransform>(), false);

        var scrollRect = gameObject.AddComponent<ScrollRect>();
        shopValues.addedComponents.Add(scrollRect);
        scrollRect.content = move.GetComponent<RectTransform>();
        scrollRect.vertical = false;
        // Clamped movement without inertia stops the content at its edges as soon as the drag
        // ends.
        scrollRect.movementType =  ScrollRect.MovementType.Clamped;
        scrollRect.inertia = false;
        scrollRect.scrollSensitivity = 1.0f;
        // This object is its own viewport, and the Mask added later clips the content to it.
        scrollRect.viewport = GetComponent<RectTransform>();

        // GenerateShopElements sizes this container and spawns the elements into it.
        shopValues.container = scrollRect.content;
       
    }

    private void AddImage()
    {
        var image = gameObject.AddComponent<Image>();
        shopValues.addedComponents.Add(image);
        image.sprite = null;
        // An alpha of 1 out of 255 leaves the image almost invisible while it is still drawn.
        image.color = new Color32(255, 255, 255, 1);
    }

    private void AddMask()
    {
        var mask = gameObject.AddComponent<Mask>();
        shopValues.addedComponents.Add(mask);
        mask.showMaskGraphic = true;
    }

    /// <summary>
    /// Generates all necessary elements for swipe movement
    /// </summary>
    private void AddShopMovement()
    {
        var movement = gameObject.AddComponent<UIShopMovement>();
        // Movement and logic both work from shopValues, including its container, images and
        // current index.
        movement.values = shopValues;
        shopValues.addedComponents.Add(movement);
    }

    private void AddShopLogic()
    {
        var logic = gameObject.AddComponent<UIShopLogic>();
        logic.values = shopValues;
        shopValues.addedComponents.Add(logic);
    }

    #region Generating

    /// <summary>
    /// Generates Shop from Shop Data object
    /// </summary>
    private void GenerateShopElements()
    {
        List<UIShopItem> shopData = new List<UIShopItem>();
        foreach (RectTransform data in shopValues.shopData)
        {
            shopData.Add(data.GetComponent<UIShopItem>());
        }
        // Sorting by skinId fixes the display order, whatever order shopData lists the items in.
        shopData.Sort((UIShopItem x, UIShopItem y)=> { return x.skinId.CompareTo(y.skinId); });

        shopValues.shopImages = new List<UIShopPrefab>();
        RectTransform currentImage;
        Vector3 newOffset = shopValues.offset;

        Vector2 containerSize = shopValues.container.sizeDelta;
        // Content width is the viewport width plus one spacing per gap. For example, a width of
        // 800, five items and spacing 300 give 800 + 4 × 300 = 2000.
        containerSize.x = (GetComponent<RectTransform>().sizeDelta.x + ((shopData.Count - 1) * shopValues.spaceBetweenElements));
        shopValues.container.sizeDelta = containerSize;

        // The row is centred on offset.x. With five items and spacing 300, the first element sits
        // at -600 and the last at +600.
        newOffset.x = -((shopData.Count - 1) / 2.0f) * shopValues.spaceBetweenElements;
        newOffset.x += shopValues.offset.x;
        newOffset.z = 0.0f;

        for (int i = 0; i < shopData.Count; i++)
        {
            // Scale, rotation and anchored position are set explicitly after SetParent, so the
            // prefab's own values do not carry over.
            currentImage = Instantiate(shopValues.contentPrefab).transform as RectTransform;
            currentImage.SetParent(shopValues.container);
            currentImage.localScale = shopValues.elementScale;
            currentImage.localRotation = Quaternion.Euler(Vector3.zero);
            currentImage.anchoredPosition = newOffset;
            newOffset.x += shopValues.spaceBetweenElements;
            newOffset.z = 0.0f;
            var skin = currentImage.GetComponent<UIShopPrefab>();
            skin.rectTransform = currentImage.GetComponent<RectTransform>();
            skin.skinImage.sprite = shopData[i].shopSprite;
            skin.lockedSprite = shopData[i].lockedSprite;
            skin.unlockedSprite = shopData[i].shopSprite;
            skin.skinID = shopData[i].skinId;
            skin.price= shopData[i].skinPrice;
            
            shopValues.shopImages.Add(skin);
            shopValues.addedObjects.Add(currentImage.gameObject);
        }

        // Shifts the content by half its excess width. With a viewport of 800 and content of 2000,
        // this gives -(800 - 2000) / 2 = 600.
        shopValues.startingPos = -(GetComponent<RectTransform>().sizeDelta.x - shopValues.container.sizeDelta.x) / 2.0f;
        shopValues.container.anchoredPosition = new Vector2(shopValues.startingPos, shopValues.container.anchoredPosition.x); 

        // Indexing the first element requires shopData to hold at least one item.
        shopValues.zeroPos = shopValues.shopImages[0].GetComponent<RectTransform>().position.x;
    }

    #endregion
}
