using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Swaps the tint of one base sprite renderer over time, so the theme changes without touching any
/// spawned piece.
/// </summary>
public class ScrollingGeneratorThemeSpriteColor : ScrollingGeneratorThemeChange
{
    /// <summary>
    /// Direct reference to the sprite containing renderer, it can be anywhere in hierarchy. This reference in needed to change the theme without updating the pieces
    /// </summary>
    [Header("Sprite specific settings")]
    public SpriteRenderer targetSprites;
    /// <summary>
    /// Colors are different themes, that will be randomly loaded as theme from time to time
    /// </summary>
    public List<Color> spriteColors;
    /// <summary>
    /// Time that it needs to change from one list to another.
    /// </summary>
    public float fadeTime;

    /// <summary>
    /// If true order of themes that script goes through will be randomized
    /// </summary>
    public bool randomOrder;
    /// <summary>
    /// Current color theme index, not the actual color
    /// </summary>
    private int currentThemeIndex;
    /// <summary>
    /// Its used to reset color, when no user based theme is assigned
    /// </summary>
    private int newPiecesSinceLastMatChange;

    /// <summary>
    /// Currently fading sprite renderer
    /// </summary>
    private SpriteRenderer activeRenderer;
    /// <summary>
    /// target sprites is a base renderer
    /// </summary>
    private SpriteRenderer secondaryRenderer;

    /// <summary>
    /// Initialise sets default color value and current theme index
    /// </summary>
    public override void Initialise()
    {
        // Index 0 is the default theme, so spriteColors must hold at least one entry or this
        // throws.
        targetSprites.color = spriteColors[0];
        currentThemeIndex = 0;
        newPiecesSinceLastMatChange = 0;
    }

    /// <summary>
    /// In this override of method we use piece spawned count to change theme
    /// </summary>
    public override void PieceSpawned()
    {
        // The counter is compared for exact equality, so a theme change fires once, on the piece
        // that hits changeThemeAfter, and never again until the counter is reset.
        newPiecesSinceLastMatChange++;
        if (newPiecesSinceLastMatChange == changeThemeAfter)
        {
            int newThemeIndex = currentThemeIndex;

            if (randomOrder)
            {
                // Rerolls until a different index comes up; with only one colour that one is kept.
                while (newThemeIndex == currentThemeIndex && spriteColors.Count > 1)
                {
                    newThemeIndex = UnityEngine.Random.Range(0, spriteColors.Count);
                }

                currentThemeIndex = newThemeIndex;
            }
            else
            {
                // Sequential order wraps round, e.g. with 3 colours the index goes 0, 1, 2, 0.
                newThemeIndex++;
                if (newThemeIndex >= spriteColors.Count)
                {
                    newThemeIndex = 0;
                }

                currentThemeIndex = newThemeIndex;
            }

            // A new fade can start while an earlier one is still running; both then write the
            // colour each frame until the older one finishes.
            StartCoroutine(Fade(fadeTime));
        }

        // When resetCounterAfter is at most changeThemeAfter, the count restarts before the theme
        // step and the theme never changes on its own.
        if (newPiecesSinceLastMatChange == resetCounterAfter)
        {
            newPiecesSinceLastMatChange = 0;
        }
    }

    /// <summary>
    /// resets color to first element in the array
    /// </summary>
    public override void Reset()
    {
        // Running fades are stopped first, otherwise they would keep lerping over the colour
        // Initialise has just set.
        StopAllCoroutines();
        Initialise();
    }

    /// <summary>
    /// Change theme to specified index
    /// </summary>
    public override void SwitchToTheme(int index, float time)
    {
        // The index is not range checked; a value outside spriteColors throws when the fade reads
        // it.
        currentThemeIndex = index;
        StartCoroutine(Fade(time));
        newPiecesSinceLastMatChange = 0;
    }

    #region Transition

    /// <summary>
    /// In this case fade is used only on base layer since its probably the only part of the level that will change theme
    /// </summary>
    private IEnumerator Fade(float time)
    {
        float i = 0.0f;
        // A time of zero gives an infinite rate, so the lerp jumps to the end colour on the first
        // frame.
        float rate = 1.0f / time;

        // Starts from the colour on screen right now, so a fade that interrupts another continues
        // from wherever it had got to.
        Color startingColor = targetSprites.color;
        Color endColor = spriteColors[currentThemeIndex];
        while (i < 1.0)
        {
            i += Time.deltaTime * rate;
            targetSprites.color = Color.Lerp(startingColor, endColor, i);
            yield return 0;
        }
    }
    #endregion



}
