using UnityEngine;
using System.Collections.Generic;
using System.Collections;

/*
 * This class manages material swapping - it takes in the necessary settings
 * and decides when and how material of the level should change
 */
public class ScrollingGeneratorThemeMaterial : ScrollingGeneratorThemeChange
{
    [Header("Material specific settings")]
    public Material tierMainMaterial;
    public List<Texture> materialThemes;
    public float materialSwapTime;
    public bool randomOrder;

    private int currentThemeIndex;
    private int newPiecesSinceLastMatChange;

    public override void Initialise()
    {
        // Both entry points reset the blend to 0, so Fade starts from the base texture.
        tierMainMaterial.SetTexture("_BaseTexture", materialThemes[0]);
        tierMainMaterial.SetFloat("_Blend", 0f);

        currentThemeIndex = 0;
        newPiecesSinceLastMatChange = 0;
    }

    public override void PieceSpawned()
    {
        newPiecesSinceLastMatChange++;

        // The counter is checked with equality, so the theme changes once per cycle of
        // resetCounterAfter pieces. resetCounterAfter must be at least changeThemeAfter, or the
        // change never fires.
        if(newPiecesSinceLastMatChange == changeThemeAfter)
        {
            int newTheme = currentThemeIndex;

            // If we only want to get the next theme
            if(!randomOrder)
            {
                newTheme++;

                // If we're over the scope, start from the beginning
                if(newTheme >= materialThemes.Count)
                    newTheme = 0;

                currentThemeIndex = newTheme;
            }
            // If we want to get a random theme each time
            else
            {
                // Make sure we're getting a different theme
                while(newTheme == currentThemeIndex && materialThemes.Count > 1)
                {
                    newTheme = Random.Range(0, materialThemes.Count);
                }

                currentThemeIndex = newTheme;
            }

            // A fade that is still running is stopped, so only one fade writes _Blend.
            StopCoroutine("Fade");
            StartCoroutine("Fade", materialSwapTime);
        }

        if(newPiecesSinceLastMatChange == resetCounterAfter)
        {
            newPiecesSinceLastMatChange = 0;
        }
    }

    public override void Reset()
    {
        StopCoroutine("Fade");

        tierMainMaterial.SetTexture("_BaseTexture", materialThemes[0]);
        tierMainMaterial.SetFloat("_Blend", 0f);

        currentThemeIndex = 0;
        newPiecesSinceLastMatChange = 0;
    }

    public override void SwitchToTheme(int index, float time)
    {
        currentThemeIndex = index;
        StopCoroutine("Fade");
        StartCoroutine("Fade", time);
        newPiecesSinceLastMatChange = 0;
    }

    private IEnumerator Fade(float time)
    {
        // Determine the starting blend value
        float startingValue = tierMainMaterial.GetFloat("_Blend");

        // We have to decide which value we should finish with (0 or 1) 
        // Also determine which material texture should be swapped
        float endValue = startingValue == 0 ? 1 : 0;
        string textureSlotName = startingValue == 0 ? "_OverlayTexture" : "_BaseTexture";

        // Replace the texture slot material
        tierMainMaterial.SetTexture(textureSlotName, materialThemes[currentThemeIndex]);

        float i = 0;
        // A time of zero gives an infinite rate, and the fade completes on the first frame.
        float rate = 1 / time;

        while(i < 1)
        {
            i += Time.deltaTime * rate;
            tierMainMaterial.SetFloat("_Blend", Mathf.Lerp(startingValue, endValue, i));
            yield return 0;
        }
    }
}
