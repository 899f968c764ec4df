/*
 * Cross-fades between sprites using two SpriteRenderers that swap roles. The active renderer shows
 * the current sprite. A theme change puts the new sprite, fully opaque, on the secondary renderer
 * beneath it, fades the active one out, then swaps the two references so the new sprite becomes
 * active. PieceSpawned picks the next sprite in order or at random, while SwitchToTheme takes the
 * index directly.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ScrollingGeneratorThemeSprite : ScrollingGeneratorThemeChange
{
    [Header("Sprite specific settings")]
    public SpriteRenderer targetA;
    public SpriteRenderer targetB;
    public List<Sprite> sprites;
    public float fadeTime;
    public bool randomOrder;

    private int currentThemeIndex;
    private int newPiecesSinceLastMatChange;
    /// <summary>
    /// Assigned in Initialise and swapped at the end of each Swap. Reset stops any running swaps
    /// first, so the pair is assigned again from targetA and targetB.
    /// </summary>
    private SpriteRenderer activeRenderer;
    private SpriteRenderer secondaryRenderer;

    public override void Initialise()
    {
        activeRenderer = targetA;
        secondaryRenderer = targetB;

        activeRenderer.sprite = sprites[0];
        // The secondary renderer starts fully transparent, so only sprites[0] on the active
        // renderer shows.
        secondaryRenderer.color = new Color(1f, 1f, 1f, 0f);
        activeRenderer.color = new Color(1f, 1f, 1f, 1f);

        currentThemeIndex = 0;
        newPiecesSinceLastMatChange = 0;
    }

    public override void PieceSpawned()
    {
        newPiecesSinceLastMatChange++;

        if(newPiecesSinceLastMatChange == changeThemeAfter)
        {
            int newTheme = currentThemeIndex;

            if(randomOrder)
            {
                // With a single sprite that one is kept.
                while(newTheme == currentThemeIndex && sprites.Count > 1)
                {
                    newTheme = Random.Range(0, sprites.Count);
                }

                currentThemeIndex = newTheme;
            }
            else
            {
                newTheme++;

                if(newTheme >= sprites.Count)
                {
                    newTheme = 0;
                }

                currentThemeIndex = newTheme;
            }

            Sprite newSprite = sprites[currentThemeIndex];

            StartCoroutine(Swap(newSprite, fadeTime));
        }

        if(newPiecesSinceLastMatChange == resetCounterAfter)
            newPiecesSinceLastMatChange = 0;
    }

    public override void Reset()
    {
        StopAllCoroutines();
        Initialise();
    }

    public override void SwitchToTheme(int index, float time)
    {
        currentThemeIndex = index;
        Sprite newSprite = sprites[currentThemeIndex];

        StartCoroutine(Swap(newSprite, time));
        newPiecesSinceLastMatChange = 0;
    }

    private IEnumerator Swap(Sprite newSprite, float time)
    {
        // Simulate the 'original' color
        secondaryRenderer.sprite = newSprite;
        secondaryRenderer.color = new Color(1f, 1f, 1f, 1f);
        // Sorting order 1 keeps the fading renderer drawn above the new sprite, which shows
        // through as its alpha drops.
        secondaryRenderer.sortingOrder = 0;
        activeRenderer.sortingOrder = 1;

        float i = 0f;
        // For example, time 0.5 gives a rate of 2, so i passes 1 after roughly half a second.
        float rate = 1f / time;

        Color startingColor = new Color(1f, 1f, 1f, 1f);
        Color endColor = new Color(1f, 1f, 1f, 0f);

        while(i < 1)
        {
            i += Time.deltaTime * rate;
            activeRenderer.color = Color.Lerp(startingColor, endColor, i);
            yield return 0;
        }

        // The roles swap only once the fade has finished; the faded renderer becomes the secondary
        // one and stays transparent until the next Swap.
        SpriteRenderer temp = activeRenderer;

        activeRenderer = secondaryRenderer;
        secondaryRenderer = temp;
    }
}
