/*
 * Common contract for theme handlers that react to piece spawns, resets and forced theme switches.
 */
using UnityEngine;

public abstract class ScrollingGeneratorThemeChange : MonoBehaviour
{
    public int changeThemeAfter;
    public int resetCounterAfter;

    public abstract void Initialise();
    public abstract void PieceSpawned();
    public abstract void Reset();
    public abstract void SwitchToTheme(int index, float time);
}
