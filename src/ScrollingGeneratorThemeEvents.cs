/*
 * Invokes a configured UnityEvent when the spawn count reaches changeThemeAfter, or when the theme
 * manager switches to themeID.
 */
using UnityEngine;
using UnityEngine.Events;

public class ScrollingGeneratorThemeEvents : ScrollingGeneratorThemeChange
{
    [Header("Event specific settings")]
    public UnityEvent events;
    public int themeID;

    private int newPiecesSinceLastMatChange;

    public override void Initialise()
    {
        newPiecesSinceLastMatChange = 0;
    }

    public override void PieceSpawned()
    {
        newPiecesSinceLastMatChange++;

        // The test is for equality, so the event fires once per counter cycle; for example,
        // changeThemeAfter 3 with resetCounterAfter 5 fires on spawns 3, 8 and 13.
        if (newPiecesSinceLastMatChange == changeThemeAfter)
        {
            events.Invoke();
        }

        if (newPiecesSinceLastMatChange == resetCounterAfter)
        {
            newPiecesSinceLastMatChange = 0;
        }
    }

    public override void Reset()
    {
        Initialise();
    }

    public override void SwitchToTheme(int index, float time)
    {
        if (themeID == index)
        {
            events.Invoke();
            newPiecesSinceLastMatChange = 0;
        }
    }
}
