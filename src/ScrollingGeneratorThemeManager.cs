/*
 * Drives a set of child theme handlers through the shared order from ScrollingGeneratorThemeOrder.
 * Initialise sets up each child, takes the order array and switches them all to its first entry.
 * After that, every changeThemeAfter spawns it moves one step along the array, wrapping at the
 * end, and passes that theme number and switchTime to each child.
 */
using System.Collections.Generic;
using UnityEngine;

public class ScrollingGeneratorThemeManager : ScrollingGeneratorThemeChange
{
    public List<int> themeIndexes;
    public float switchTime;
    public List<ScrollingGeneratorThemeChange> themeObjects;

    private int currentThemeIndex;
    private int[] themeArray;
    private int newPiecesSinceLastChange;

    public override void Initialise()
    {
        foreach(ScrollingGeneratorThemeChange theme in themeObjects)
        {
            theme.Initialise();
        }

        themeArray = ScrollingGeneratorThemeOrder.GetThemes();
        currentThemeIndex = 0;

        // Passes 0 as the switch time for the first theme.
        ChangeTheme(0);
    }

    public override void PieceSpawned()
    {
        newPiecesSinceLastChange++;

        if (newPiecesSinceLastChange == changeThemeAfter)
        {
            currentThemeIndex++;

            if(currentThemeIndex == themeArray.Length)
            {
                currentThemeIndex = 0;
            }

            ChangeTheme(switchTime);
        }

        if (newPiecesSinceLastChange == resetCounterAfter)
        {
            newPiecesSinceLastChange = 0;
        }
    }

    public override void Reset()
    {
        foreach (ScrollingGeneratorThemeChange theme in themeObjects)
        {
            theme.Reset();
        }

        // currentThemeIndex is left as it is here; Initialise is what sets it back to 0.
        newPiecesSinceLastChange = 0;
    }

    /// <summary>
    /// Empty, so a manager takes no theme index from outside.
    /// </summary>
    public override void SwitchToTheme(int index, float time)
    {
    }

    private void ChangeTheme(float time)
    {
        foreach (ScrollingGeneratorThemeChange theme in themeObjects)
        {
            theme.SwitchToTheme(themeArray[currentThemeIndex], time);
        }
    }
}
