using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Serves as a simple effect applied to various UI goodies, pulsating back and forth between set colors and resizes
/// </summary>
public class PulsateUI : MonoBehaviour
{
    /// <summary>
    /// Speeds up the cursor, so it will pulsate faster
    /// </summary>
    public float rate;
    /// <summary>
    /// Time for scale change when pops
    /// </summary>
    public float popTime;

    /// <summary>
    /// initial scale for tween effect
    /// </summary>
    public Vector2 startingScale;
    /// <summary>
    /// final scale for tween effect
    /// </summary>
    public Vector2 endScale;
    /// <summary>
    /// final scale at the end of the pop effect
    /// </summary>
    public Vector2 popScale;

    /// <summary>
    /// Initial color
    /// </summary>
    public Color startingColor;
    /// <summary>
    /// target color to change to
    /// </summary>
    public Color endColor;
    /// <summary>
    /// color used when object is popped
    /// </summary>
    public Color poppedColor;
    
    /// <summary>
    /// Disables object after time specified in "time" variable
    /// </summary>
    public bool disableAfter;
    /// <summary>
    /// TIme after which object should disable if enabled second variable
    /// </summary>
    public float time;

    /// <summary>
    /// Add enable animation, before starting main tween effect
    /// </summary>
    public bool showEnableAnimation;
    /// <summary>
    /// Time for enable animation
    /// </summary>
    public float animationTime;

    /// <summary>
    /// Rect transform used to apply scale without anchors being ignored
    /// </summary>
    RectTransform rectTransform;
    /// <summary>
    /// Graphics because they cover all UI components, ranging from Image to Text
    /// </summary>
    MaskableGraphic graphics;

    /// <summary>
    /// Helping variable, needed to save the middle point between starting and end scales
    /// </summary>
    Vector2 middlePoint;
    /// <summary>
    /// Helping variable moving around middle point, that will be oscilating with sinus tween
    /// </summary>
    Vector2 amplitude;
    /// <summary>
    /// Variable saving current scale, used mostly to pop effect
    /// </summary>
    Vector2 newScale;

    /// <summary>
    /// Helping variable, needed to save the middle point between starting and end color
    /// </summary>
    Color middleColor;
    /// <summary>
    /// Helping variable moving around middle point, that will be oscilating with sinus tween
    /// </summary>
    Color colorAmplitude;
    /// <summary>
    /// Variable saving current color
    /// </summary>
    Color newColor;

    /// <summary>
    /// Needed for pulsation calculation
    /// </summary>
    float startingTime;

    /// <summary>
    /// If false, pulsate effect wont work
    /// </summary>
    bool canPulsate;

    /// <summary>
    /// Needed to apply all necessary values, and if animation is set start it
    /// </summary>
    void OnEnable()
    {
        // The pulse's centre and amplitude are worked out once here, so changes made in the
        // inspector take effect only on the next enable.
        newScale = new Vector2();
        newColor = new Color();
        graphics = GetComponent<MaskableGraphic>();
        rectTransform = GetComponent<RectTransform>();
        // Scale swings round the midpoint; e.g. starting (1,1) and end (1.2,1.2) gives middle
        // (1.1,1.1) and amplitude (0.1,0.1).
        middlePoint = (startingScale + endScale) / 2.0f;
        amplitude = endScale - middlePoint;
        // Colour follows the same sine as scale; the amplitude is half the difference between end
        // and start colour.
        middleColor = (startingColor + endColor) / 2.0f;
        colorAmplitude = endColor - middleColor;
        // The sine phase counts from enable time, so each enable starts at the midpoint, moving
        // towards endScale.
        startingTime = Time.time;
        if (showEnableAnimation)
        {
            // Pulsing waits until the grow-in animation ends, so the two do not both write the
            // scale.
            StartCoroutine("AnimateItem");
        }
        else
        {
            canPulsate = true;
        }
    }

    /// <summary>
    /// Can pulsate false and then reset all the necessary values
    /// </summary>
    void OnDisable()
    {
        // Scale and colour are put back to their starting values, so a later enable starts clean.
        canPulsate = false;
        rectTransform.localScale = startingScale;
        graphics.color = startingColor;
    }

    /// <summary>
    /// Moves around middle point using sin function
    /// </summary>
    void Update()
    {
        if (canPulsate)
        {
            // Sin runs between -1 and 1, so the scale stays between startingScale and endScale.
            newScale =  middlePoint + (Mathf.Sin((Time.time - startingTime) * rate) * amplitude);
            newColor = middleColor + (Mathf.Sin((Time.time - startingTime) * rate) * colorAmplitude);

            rectTransform.localScale = newScale;
            graphics.color = newColor;

            // The disable timer counts from enable time, so it includes any enable animation.
            if (disableAfter && Time.time - startingTime > time)
            {
                gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Disables pulsate effect and plays pop effect
    /// </summary>
    public void Pop()
    {
        // Pulsing and the grow-in are stopped first so neither overwrites the pop tween.
        canPulsate = false;
        StopCoroutine("AnimateItem");
        StartCoroutine("PopItem");
    }

    /// <summary>
    /// Changes scale of object from zero to its initial size
    /// </summary>
    IEnumerator AnimateItem()
    {
        float i = 0.0f;
        // A zero animationTime gives an infinite rate, so the item jumps to full size on the first
        // frame.
        float rate = 1.0f / animationTime;
        Vector2 zeroScale = Vector2.zero;
        while (i < 1.0)
        {
            i += Time.deltaTime * rate;
            rectTransform.localScale = Vector2.Lerp(zeroScale, startingScale, i);
            yield return 0;
        }
        canPulsate = true;
    }

    /// <summary>
    /// Changes scale and color of UI object from current to specified and disables object at the end of the lerp
    /// </summary>
    IEnumerator PopItem()
    {
        float i = 0.0f;
        float rate = 1.0f / popTime;
        // This local hides the field; the pop grows from the last pulse scale, so the pop looks
        // smooth.
        Vector2 startingScale = newScale;
        while (i < 1.0)
        {
            i += Time.deltaTime * rate;
            rectTransform.localScale = Vector2.Lerp(startingScale, popScale, i);
            // The colour lerps from the inspector start colour, not the current pulse colour, so
            // it may jump on the first frame.
            graphics.color = Color.Lerp(startingColor, poppedColor, i);
            yield return 0;
        }
        gameObject.SetActive(false);
    }
}
