using System.Collections.Generic;
using UnityEngine;

/*
 * This object takes all pieces under a parent and cycles
 * through them at random. Each instance is separate and 
 * is only to be used in one tier each (adding the same
 * pieces to different tiers will bring problems here) 
 */
public class ScrollingGeneratorTier : MonoBehaviour
{
    public enum ThemeSettings { Incremental, Random, Complex }

    // Variables - General 
    [Header("General settings")]
    public Transform parent;
    public int tierLength;     // Specified length - defines how long the tier is before moving on to the next one
    public bool firstTier;     // Is this the first level?
    public ScrollingGeneratorPiece startingPiece;      // Starting LevelPiece of this tier

    // Variables - Material Settings
    [Header("Theme settings")]
    public bool canChangeTheme;
    public List<ScrollingGeneratorThemeChange> themeChange;

    private List<ScrollingGeneratorPiece> pieces;
    private int currentThemeIndex;
    private int currentGroundIndex;
    private int newPiecesSinceLastMatChange;

    /// <summary>
    /// Each call moves the shared theme order to a new seed.
    /// </summary>
    public void Initialise()
    {
        ScrollingGeneratorThemeOrder.CreateThemeOrder();
        foreach(ScrollingGeneratorThemeChange theme in themeChange)
        {
            theme.Initialise();
        }

    }

    public void Reset()
    {
        
        foreach(ScrollingGeneratorThemeChange theme in themeChange)
        {
            theme.Reset();
        }
    }

    // Gets a random piece from the list of pieces
    public ScrollingGeneratorPiece GetNewPiece(bool preloadLevel)
    {
        // See if we don't have a list of pieces - generate one if so
        if(pieces == null || pieces.Count == 0)
        {
            pieces = new List<ScrollingGeneratorPiece>();
            foreach(Transform piece in parent)
            {
                // Starting pieces don't count
                if(startingPiece == null || piece != startingPiece.transform)
                {
                    // Active pieces are in use, so only disabled ones count
                    if(!piece.gameObject.activeSelf)
                        pieces.Add(piece.GetComponent<ScrollingGeneratorPiece>());
                }
            }
        }

        // Get the random piece
        int index = Random.Range(0, pieces.Count);
        ScrollingGeneratorPiece randomPiece = pieces[index];
        pieces.RemoveAt(index);


        // Think about updating the theme here
        if(!preloadLevel)
        {

            // These are the tier's own theme changers. The generator notifies its global managers
            // separately.
            foreach(ScrollingGeneratorThemeChange theme in themeChange)
            {
                theme.PieceSpawned();
            }
        }

        return randomPiece;
    }
}
