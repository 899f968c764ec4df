/*
 * Each time the object is enabled, grows the attached scrollbar's size from zero to full over time
 * seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LoadingBar : MonoBehaviour
{
    public float time;
    private Scrollbar scrollbar;

    void OnEnable()
    {
        scrollbar = GetComponent<Scrollbar>();
        StartCoroutine("FillBar");
    }

    void OnDisable()
    {
        // Stopping here means a re-enable restarts the fill from zero instead of running two fills
        // together.
        StopAllCoroutines();
    }

    IEnumerator FillBar()
    {
        float i = 0.0f;
        float rate = 1.0f / time;
        while (i < 1.0f)
        {
            i += Time.deltaTime * rate;
            scrollbar.size = Mathf.Lerp(0.0f, 1.0f, i);
            yield return 0;
        }
    }

}
