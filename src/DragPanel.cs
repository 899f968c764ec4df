/*
 * Lets the user drag the target horizontally, clamped between startPosition and endPosition. On
 * release it glides to one of those two ends, depending on which side of changePosition it was
 * dropped. Update moves the target only while no drag is active, so the drag handlers alone set
 * its position during a drag.
 */
using UnityEngine;
using UnityEngine.EventSystems;
public class DragPanel : MonoBehaviour,IDragHandler,IBeginDragHandler,IEndDragHandler
{
    public Transform target;
    public float startPosition;
    public float changePosition;
    public float endPosition;
    public float movementStep;
    Vector2 offset;
    Vector2 targetPosition;

    bool isDragged;
    
    void Start()
    {
        targetPosition = new Vector2(startPosition, 0.0f);
    }

    void Update()
    {
        if(!isDragged)
        target.localPosition = Vector3.MoveTowards(target.localPosition, targetPosition, movementStep * Time.deltaTime);
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        // The stored offset keeps the grab point under the pointer, so the panel does not jump to
        // the pointer position.
        offset = (Vector2)target.localPosition - eventData.position;
        isDragged = true;
    }
    public void OnDrag(PointerEventData eventData)
    {
        Vector2 position = eventData.position + offset;
        position.y = 0.0f;
        target.localPosition = position;

        // Clamps to startPosition only when the raw x is also positive, and to endPosition when
        // the panel is past it.
        if (target.localPosition.x >= startPosition && position.x > 0.0f)
        {
            target.localPosition = new Vector3(startPosition, 0.0f, target.localPosition.z);
        }
        else if(target.localPosition.x < endPosition)
        {
            target.localPosition = new Vector3(endPosition, 0.0f, target.localPosition.z);
        }

    }
    public void OnEndDrag(PointerEventData eventData)
    {
        // For example, with start 0, change -200 and end -400, a release at -250 settles at -400
        // and a release at -150 returns to 0.
        if(target.localPosition.x < changePosition)
        {
            targetPosition = new Vector2(endPosition, 0.0f);
        }
        else
        {
            targetPosition = new Vector2(startPosition, 0.0f);
        }

        isDragged = false;
    }

}
