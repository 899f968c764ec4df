using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Serves as a simple effect applied to various UI goodies, pulsating back and forth between set colors and resizes
/// </summary>
public class PulsateOnceUI : MonoBehaviour
{
    /// <summary>
    /// All animation events will last for that time
    /// </summary>
    public float time;

    /// <summary>
    /// Color applied at the middle of the effect
    /// </summary>
    public Color pulsatedColor;
    /// <summary>
    /// Scale applied at the middle of the effect
    /// </summary>
    public Vector3 pulsatedScale;

    /// <summary>
    /// Needed to reset color at the end of coroutine
    /// </summary>
    Color startingColor;
    /// <summary>
    /// Needed to reset scale at the end of coroutine
    /// </summary>
    Vector3 startingScale;

    /// <summary>
    /// Maskable graphics, so all UI images, and text not only image
    /// </summary>
    MaskableGraphic graphics;

    /// <summary>
    /// Similiar to Pulsate UI, it just saves some variables needed later
    /// </summary>
    void OnEnable()
    {
        // The start colour and scale are read again on every enable, so enabling the object
        // halfway through a pulse would save the halfway values as the start.
        graphics = GetComponent<MaskableGraphic>();
        startingColor = graphics.color;
        startingScale = transform.localScale;
        StartCoroutine("Pulsate");
    }

    /// <summary>
    /// Wait for specified time, then disable this component - note that effect wont stop, unless reseted somewhere else
    /// </summary>
    IEnumerator Pulsate()
    {
        // Both halves use time/2, so the effect goes out and comes back in time seconds in total.
        StartCoroutine(FunctionLibrary.ScaleObject(gameObject, pulsatedScale, time/2.0f, 0.0f));
        StartCoroutine(FunctionLibrary.RecolorUI(graphics, pulsatedColor, time / 2.0f, 0.0f));
        yield return new WaitForSeconds(time / 2.0f);
        StartCoroutine(FunctionLibrary.ScaleObject(gameObject, startingScale, time / 2.0f, 0.0f));
        StartCoroutine(FunctionLibrary.RecolorUI(graphics, startingColor, time / 2.0f, 0.0f));
        yield return new WaitForSeconds(time / 2.0f);
        // Only this component is switched off; the scale and colour tweens already started keep
        // running until they end.
        enabled = false;
    }
}
