/*
 * Fades a UI graphic to fadeColor over fadeTime after a delay. The fade starts on enable when
 * fadeAfterEnable is set, or when FadeItem is called. Enabling can first restore the color
 * captured in Awake.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FadeOutUI : MonoBehaviour
{
    public MaskableGraphic target;
    public Color fadeColor;
    public float fadeTime;
    public float delay;
    public bool fadeAfterEnable;
    public bool resetAtEnable;

    Color startingColor;

    void Awake()
    {
        // Captured once, so resetAtEnable always restores the color the graphic had at load.
        startingColor = target.color;
    }

    void OnEnable()
    {
        if (resetAtEnable)
        {
            target.color = startingColor;
        }

        if (fadeAfterEnable)
        {
            StartCoroutine("Fade");
        }
    }

    public void FadeItem()
    {
        StartCoroutine("Fade");
    }

    IEnumerator Fade()
    {
        yield return new WaitForSeconds(delay);

        float i = 0.0f;
        float rate = 1.0f / fadeTime;

        // This local shadows the field, so each fade starts from the graphic's current color
        // rather than the Awake color.
        var startingColor = (Color32)target.color;
        while (i < 1.0f)
        {
            i += Time.deltaTime * rate;
            target.color = Color.Lerp(startingColor, fadeColor, i);
            yield return 0;
        }
    }
}
