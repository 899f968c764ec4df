/*
 * Sets a canvas group's alpha to number minus the target's x divided by the hidden-minus-visible
 * span, and allows interaction only above 0.75 alpha.
 */
using UnityEngine;
using UnityEngine.UI;

public class FadeByPosition : MonoBehaviour
{
    public Transform positionTarget;
    public CanvasGroup fadeTarget;
    public float visiblePosition;
    public float hiddenPosition;
    public float number;

    void Update()
    {
        fadeTarget.alpha = number - (positionTarget.localPosition.x / (hiddenPosition - visiblePosition));

        fadeTarget.interactable = (fadeTarget.alpha > 0.75f) ? true : false;
    }
}
