/*
 * Slides a horizontal shop menu that follows the pointer while dragged and, once released, eases
 * back to the nearest slot. Update finds the current slot from the container's x, enlarges items
 * near zeroPos and moves the container toward targetXPosition while no drag is active.
 */
using UnityEngine;
using UnityEngine.EventSystems;
//This script is used for the horizontal movement of the sliding menu
public class UIShopMovement : MonoBehaviour, IBeginDragHandler, IEndDragHandler
{
    public UIShopValues values;
    private bool isDragged = false;
    private float targetXPosition;
    private void OnEnable() 
    {
        // Snaps straight to the slot of the stored currentIndex, with no easing.
        targetXPosition = values.startingPos - values.currentIndex * values.spaceBetweenElements;
        values.container.anchoredPosition = new Vector2(targetXPosition, values.container.anchoredPosition.y);
    }
    private void Update()
    {
        // Half a spacing rounds to the nearest slot: startingPos 0, spacing 100, x -160 gives
        // (160+50)/100 = 2.1, floored to 2.
        values.currentIndex = Mathf.FloorToInt((values.startingPos - values.container.anchoredPosition.x + values.spaceBetweenElements / 2) / values.spaceBetweenElements);
        values.currentIndex = Mathf.Clamp(values.currentIndex, 0, values.shopImages.Count - 1);
        foreach(UIShopPrefab image in values.shopImages)
        {
            if(Mathf.Abs(image.rectTransform.position.x - values.zeroPos) < values.scaleZone)
            {
                // Scale grows from elementScale at the zone edge to elementScale*maxScale at
                // zeroPos.
                image.rectTransform.localScale = Vector2.Lerp(values.elementScale, values.elementScale * values.maxScale, 1 - Mathf.Abs(image.rectTransform.position.x - values.zeroPos) / values.scaleZone);
            }
            else
            {
                image.rectTransform.localScale = values.elementScale;
            }
        }
        if(!isDragged)
        {
            // At most 5 units per frame, so the snap speed depends on frame rate.
            values.container.anchoredPosition = new Vector2(Mathf.MoveTowards(values.container.anchoredPosition.x, targetXPosition, 5), values.container.anchoredPosition.y);
        }
    }
    public void OnBeginDrag(PointerEventData data)
    {
        isDragged = true;
    }

    public void OnEndDrag(PointerEventData data)
    {
        isDragged = false;
        // Uses the index Update last derived from the released position.
        targetXPosition = values.startingPos - values.currentIndex * values.spaceBetweenElements;
    }
}
