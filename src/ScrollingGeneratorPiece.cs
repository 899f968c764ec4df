/*
 * Holds the piece's length along the scrolling axis; Initialise does nothing.
 */
using UnityEngine;

public class ScrollingGeneratorPiece : MonoBehaviour
{
    public float pieceLength;

    public void Initialise()
    {
    }
}
