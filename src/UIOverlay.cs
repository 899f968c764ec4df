using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// This script is used only to display powerups, that affect rendering pipeline
/// </summary>
public class UIOverlay : MonoBehaviour
{
    /// <summary>
    /// Overlay image, that is activated, colored and deactivated when needed
    /// </summary>
    public Image overlay;

    /// <summary>
    /// Next overlay color in list
    /// </summary>
    public enum OverlayColor { White, Black}

    /// <summary>
    /// External call to start full screen fading
    /// </summary>
    /// <param name="color">White or black overlay, black is mostly used for new record. White is mostly used for pop effect</param>
    public void FadeInOverlay(OverlayColor color, float time)
    {
        // The image has to be enabled before fading in; fade out turns it off again at the end.
        overlay.enabled = true;
        Color32 start = GetColor(color, 0);
        Color32 end = GetColor(color, 255);

        StartCoroutine(FadeOverlay(start, end, time, false));
    }

    /// <summary>
    /// External call to fade out full screen color
    /// </summary>
    public void FadeOutOverlay(OverlayColor color, float time)
    {
        Color32 start = GetColor(color, 255);
        Color32 end = GetColor(color, 0);

        StartCoroutine(FadeOverlay(start, end, time, true));
    }

    /// <summary>
    /// Returns color based on input enum and alpha we want
    /// </summary>
    /// <param name="color">black or white overlay</param>
    /// <param name="alpha">alpha level of color we want to reach</param>
    private Color32 GetColor(OverlayColor color, byte alpha)
    {
        // Alpha is a byte here, 0 to 255, so 255 means fully opaque.
        Color32 newColor = new Color32();
        if(color == OverlayColor.Black)
        {
            newColor = Color.black;
        }
        else
        {
            newColor = Color.white;
        }
        newColor.a = alpha;
        return newColor;
    }

    /// <summary>
    /// Fades a full screen UI to specified color
    /// </summary>
    /// <param name="startColor">color when script triggers</param>
    /// <param name="endColor">after change</param>
    /// <param name="time">how long each change should take</param>
    /// <param name="disableAfter">used when fading out, disables image at the end of effect</param>
    IEnumerator FadeOverlay(Color32  startColor, Color32 endColor, float time, bool disableAfter)
    {
        // The start colour is applied at once, so the overlay does not flash its previous colour
        // for a frame.
        overlay.color = startColor;
        float i = 0.0f;
        // time is the length of the whole fade in seconds; zero completes it in one frame.
        float rate = 1.0f / time;
        while (i < 1.0f)
        {
            i += Time.deltaTime * rate;
            overlay.color = Color32.Lerp(startColor, endColor, i);
            yield return 0;
        }
        if (disableAfter)
        {
            overlay.enabled = false;
        }
    }
}
