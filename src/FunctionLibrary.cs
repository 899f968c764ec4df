using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Tweens shared by the UI effects, run as coroutines.
/// </summary>
public static class FunctionLibrary
{
    /// <summary>
    /// After delay, scales the object from its current scale to scale over time.
    /// </summary>
    public static IEnumerator ScaleObject(GameObject target, Vector3 scale, float time, float delay)
    {
        yield return new WaitForSeconds(delay);

        float i = 0.0f;
        float rate = 1.0f / time;
        Vector3 startingScale = target.transform.localScale;
        while (i < 1.0f)
        {
            i += Time.deltaTime * rate;
            target.transform.localScale = Vector3.Lerp(startingScale, scale, i);
            yield return 0;
        }
    }

    /// <summary>
    /// After delay, recolours the graphic from its current colour to color over time.
    /// </summary>
    public static IEnumerator RecolorUI(MaskableGraphic target, Color color, float time, float delay)
    {
        yield return new WaitForSeconds(delay);

        float i = 0.0f;
        float rate = 1.0f / time;
        Color startingColor = target.color;
        while (i < 1.0f)
        {
            i += Time.deltaTime * rate;
            target.color = Color.Lerp(startingColor, color, i);
            yield return 0;
        }
    }
}
