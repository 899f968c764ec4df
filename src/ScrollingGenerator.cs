using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Moves a chain of pieces along one axis and recycles the oldest piece once it passes
/// despawnPieceAt. Each new piece is placed behind the newest one, so the list stays in order from
/// oldest to newest.
/// </summary>
public class ScrollingGenerator : MonoBehaviour
{
    // Enumerators
    public enum ScrollingAxis { X, Y, Z }
    public enum ScrollingDirection { Positive, Negative }

    // Variables - General 
    public ScrollingAxis scrollingAxis;
    public ScrollingDirection scrollingDirection;

    // Variables - Generator Settings
    [Header("Piece specific settings")]
    public List<ScrollingGeneratorTier> tiers;
    public int startingTierIndex;               // Which tier to start spawning pieces from
    /// <summary>
    /// This is the number of pieces spawned after the starting piece, so the level begins with
    /// numberOfActivePieces + 1 pieces.
    /// </summary>
    public int numberOfActivePieces;            // Number of active level pieces spawned in the scene

    // Variables - Scrolling Settings
    [Header("Scrolling specific settings")]
    public float scrollingSpeed;                // Speed at which the pieces scroll
    /// <summary>
    /// This is the most currentScrollingSpeed can change per frame. It is not scaled by
    /// Time.deltaTime, so how fast the speed eases depends on frame rate.
    /// </summary>
    public float scrollingDelta;                // Acceleration or decceleration rate for pieces
    public float speedIncreasePerSecond;        // Amount of speed each second the pieces move closer to the max speed
    public float maxSpeed;                      // Maximum possible speed pieces can travel 
    public bool startLevelOnStart;              // Should the level start generating when the game starts?

    // Variables - Theming
    [Header("Global theme settings")]
    public List<ScrollingGeneratorThemeChange> themeManagers;

    // Variables - Other 
    [Header("Other settings")]
    public float despawnPieceAt;                 // Coordinate (local) at which any level pieces are deactivated

    /// <summary>
    /// Index 0 is always the oldest piece, the one nearest the despawn limit. The last entry is the
    /// newest, and the next piece is placed against it.
    /// </summary>
    private List<ScrollingGeneratorPiece> activeLevelPieces;
    private Vector3 startingLevelPiecePos;
    private int tierIndex;
    private float currentTierLength;
    private float currentScrollingSpeed;
    private float targetScrollingSpeed;
    /// <summary>
    /// This gates both the speed ramp and SpawnLevelAtStart. While it is true, a second start
    /// request is ignored.
    /// </summary>
    private bool canScroll;

    private void Start()
    {
        EventManager.StartListening(EventManager.EventTypes.StartGame, StartGame); 
        EventManager.StartListening(EventManager.EventTypes.Reset, Reset);
        EventManager.StartListening(EventManager.EventTypes.GameOver, StopScrolling);
        EventManager.StartListening(EventManager.EventTypes.Revive, ContinueScrolling);

        activeLevelPieces = new List<ScrollingGeneratorPiece>();
        ScrollingGeneratorThemeOrder.Initialise();

        if(startLevelOnStart)
            SpawnLevelAtStart();
    }

    private void Update()
    {
        // We only want to manage movement when we have at least one level piece spawned
        if(activeLevelPieces.Count == 0)
            return;

        // Gradually increase the speed over time
        if(canScroll)
        {
            // Only the target speed ramps up. For example, 0.5 per second for 10 seconds adds 5 to
            // the target, and the current speed then follows at scrollingDelta per frame.
            targetScrollingSpeed += speedIncreasePerSecond * Time.deltaTime;

            if(targetScrollingSpeed > maxSpeed)
                targetScrollingSpeed = maxSpeed;
        }

        // The speed always moves toward the target, even after game over. That is how
        // StopScrolling slows the level down to zero instead of stopping it at once.
        currentScrollingSpeed = Mathf.MoveTowards(currentScrollingSpeed, targetScrollingSpeed, scrollingDelta);

        // Move the pieces
        MovePieces();

        // Check if we should spawn a new piece based on the first one's position
        CheckForDespawn();
    }

    private void OnApplicationQuit()
    {
        Reset();
    }

    private void StartGame()
    {
        // SpawnLevelAtStart sets currentTierLength again from the starting piece.
        currentTierLength = 0f;
        tierIndex = startingTierIndex;

        if(!canScroll)
            SpawnLevelAtStart();
    }

    private void SpawnLevelAtStart()
    {
        if(canScroll)
            return;

        // This is set before anything else, so repeat calls return early.
        canScroll = true;

        // Set up the speed
        currentScrollingSpeed = scrollingSpeed;
        targetScrollingSpeed = scrollingSpeed;

        // The level starts from the starting tier.
        tierIndex = startingTierIndex;

        // Spawn the starting level piece if the current tier requires it
        if(tiers[tierIndex].startingPiece != null)
        {
            tiers[tierIndex].startingPiece.gameObject.SetActive(true);
            activeLevelPieces.Add(tiers[tierIndex].startingPiece);
        }

            

        // This reads the starting tier's starting piece without a null check, so that tier must have a
        // startingPiece. SpawnLevelPiece also needs a last piece in the list to place new pieces
        // against.
        startingLevelPiecePos = tiers[tierIndex].startingPiece.transform.position;

        // Move the spawning target to the first level piece
        currentTierLength = tiers[tierIndex].startingPiece.pieceLength;

        // Initialise the first tier
        tiers[tierIndex].Initialise();

        // Initialise the global theme managers
        foreach (ScrollingGeneratorThemeChange manager in themeManagers)
        {
            manager.Initialise();
        }

        // Spawn the rest of the level
        for(int i = 0; i < numberOfActivePieces; i++)
        {
            // These preload spawns pass true, so they do not advance any theme counters.
            SpawnLevelPiece(true);
        }

        // Set the speed to actual game's speed, otherwise it gets too fast to spawn
        targetScrollingSpeed = scrollingSpeed;
    }

    private void MovePieces()
    {
        if(activeLevelPieces.Count > 0)
        {
            Vector3 pos;

            foreach(ScrollingGeneratorPiece piece in activeLevelPieces)
            {
                pos = piece.transform.position;

                // Move on the x axis
                if(scrollingAxis == ScrollingAxis.X)
                {
                    // Scroll in a positive direction
                    if(scrollingDirection == ScrollingDirection.Positive)
                    {
                        pos.x += (currentScrollingSpeed * Time.deltaTime);
                    }
                    // Scroll in a negative direction
                    else
                    {
                        pos.x -= (currentScrollingSpeed * Time.deltaTime);
                    }
                }
                //Move on the y axis
                else if(scrollingAxis == ScrollingAxis.Y)
                {
                    // Scroll in a positive direction
                    if(scrollingDirection == ScrollingDirection.Positive)
                    {
                        pos.y += (currentScrollingSpeed * Time.deltaTime);
                    }
                    // Scroll in a negative direction
                    else
                    {
                        pos.y -= (currentScrollingSpeed * Time.deltaTime);
                    }
                }
                // Move on the z axis
                else
                {
                    // Scroll in a positive direction
                    if(scrollingDirection == ScrollingDirection.Positive)
                    {
                        pos.z += (currentScrollingSpeed * Time.deltaTime);
                    }
                    // Scroll in a negative direction
                    else
                    {
                        pos.z -= (currentScrollingSpeed * Time.deltaTime);
                    }
                }

                // Apply the new position
                piece.transform.position = pos;
            }
        }
    }

    private void CheckForDespawn()
    {
        // The despawn check uses world position, which matches despawnPieceAt only when the parent
        // has no offset.
        Vector3 first = activeLevelPieces[0].transform.position;

        // Check for despawn on the x axis
        if(scrollingAxis == ScrollingAxis.X)
        {
            // If we scroll in a positive direction on the X scale
            if(scrollingDirection == ScrollingDirection.Positive)
            {
                if(first.x > despawnPieceAt)
                {
                    // Spawn another piece
                    SpawnLevelPiece(false);

                    // Get rid of the previous one
                    RemoveOldestPiece();
                }
            }
            // If we scroll in a negative direction on the X scale
            else if(scrollingDirection == ScrollingDirection.Negative)
            {
                if(first.x < despawnPieceAt)
                {
                    // Spawn another piece
                    SpawnLevelPiece(false);

                    // Get rid of the previous one
                    RemoveOldestPiece();
                }
            }
        } // Check for despawn on the Y axis
        else if(scrollingAxis == ScrollingAxis.Y)
        {
            // If we scroll in a positive direction on the Y scale
            if(scrollingDirection == ScrollingDirection.Positive)
            {
                if(first.y > despawnPieceAt)
                {
                    // Spawn another piece
                    SpawnLevelPiece(false);

                    // Get rid of the previous one
                    RemoveOldestPiece();
                }
            }
            // If we scroll in a negative direction on the Y scale
            else if(scrollingDirection == ScrollingDirection.Negative)
            {
                if(first.y < despawnPieceAt)
                {
                    // Spawn another piece
                    SpawnLevelPiece(false);

                    // Get rid of the previous one
                    RemoveOldestPiece();
                }
            }
        } // Check for despawn on the Z axis
        else
        {
            // If we scroll in a positive direction on the Z scale
            if(scrollingDirection == ScrollingDirection.Positive)
            {
                if(first.z > despawnPieceAt)
                {
                    // Spawn another piece
                    SpawnLevelPiece(false);

                    // Get rid of the previous one
                    RemoveOldestPiece();
                }
            }
            // If we scroll in a negative direction on the Z scale
            else if(scrollingDirection == ScrollingDirection.Negative)
            {
                if(first.z < despawnPieceAt)
                {
                    // Spawn another piece
                    SpawnLevelPiece(false);

                    // Get rid of the previous one
                    RemoveOldestPiece();
                }
            }
        }
    }

    private void SpawnLevelPiece(bool preloadLevel)
    {
        // Start off with a null piece
        ScrollingGeneratorPiece level = null;

        // Check if we're on the last piece
        if(tiers[tierIndex].tierLength != 0 && currentTierLength >= tiers[tierIndex].tierLength)
        {
            // Make sure we're not on the last tier
            if(tierIndex < tiers.Count - 1)
            {
                tierIndex++;
                currentTierLength = 0f;

                // If this tier has a starting piece, take that one
                if(tiers[tierIndex].startingPiece != null)
                {
                    level = tiers[tierIndex].startingPiece;
                }
            }
        }

        // If we don't have a starting piece to use, take a new one
        if(level == null)
        {
            // GetNewPiece removes the piece from the tier's pool, and recycled pieces are never
            // returned to it. The pool is only rebuilt from inactive children once it runs empty.
            level = tiers[tierIndex].GetNewPiece(preloadLevel);
        }

        // Update the themes if we need
        // Only think about updating when we're spawning new pieces
        if(!preloadLevel && tiers[tierIndex].canChangeTheme)
        {
            foreach (ScrollingGeneratorThemeChange manager in themeManagers)
            {
                manager.PieceSpawned();
            }
        }

        // Keep track of the tier length
        currentTierLength += level.pieceLength;

        // Get the half length path of both the new and the previous piece to accurately keep track of the length
        float length = level.pieceLength + activeLevelPieces[activeLevelPieces.Count - 1].pieceLength;
        length /= 2;

        // Move the new piece to the last piece, moving it by half of both paths to be accurate
        Vector3 pos = activeLevelPieces[activeLevelPieces.Count - 1].transform.position;

        if(scrollingAxis == ScrollingAxis.X)
        {
            // If we scroll in a positive direction on the X scale
            if(scrollingDirection == ScrollingDirection.Positive)
            {
                // The new piece goes on the side the pieces scroll away from, which is behind the
                // chain.
                pos.x -= length;
            }
            // If we scroll in a negative direction on the X scale
            else
            {
                pos.x += length;
            }
        }
        else if(scrollingAxis == ScrollingAxis.Y)
        {
            // If we scroll in a positive direction on the Y scale
            if(scrollingDirection == ScrollingDirection.Positive)
            {
                pos.y -= length;
            }
            // If we scroll in a negative direction on the Y scale
            else
            {
                pos.y += length;
            }
        }
        else
        {
            // If we scroll in a positive direction on the Z scale
            if(scrollingDirection == ScrollingDirection.Positive)
            {
                pos.z -= length;
            }
            // If we scroll in a negative direction on the Z scale
            else
            {
                pos.z += length;
            }
        }

        level.transform.position = pos;

        // Activate the piece
        level.gameObject.SetActive(true);

        // Add it to our list of active pieces
        activeLevelPieces.Add(level);

        
        // The spawn event fires after the piece is placed and active, so listeners see its final
        // position.
        level.Initialise();
        EventManager.TriggerEvent(EventManager.EventTypes.LevelPieceSpawn); 
    }

    private void RemoveOldestPiece()
    {
        // Get the first (oldest) piece
        ScrollingGeneratorPiece level = activeLevelPieces[0];

        // Deactivate it
        level.gameObject.SetActive(false);

        // Remove it from the list
        activeLevelPieces.RemoveAt(0);
    }

    private void Reset()
    {
        // Deactivate and give back all of the level pieces
        foreach(ScrollingGeneratorPiece level in activeLevelPieces)
        {
            level.gameObject.SetActive(false);
        }

        foreach(ScrollingGeneratorThemeChange manager in themeManagers)
        {
            manager.Reset();
        }

        activeLevelPieces.Clear();

        // Stop scrolling
        currentScrollingSpeed = 0f;
        canScroll = false;

        // Move the level back to original position
        tiers[startingTierIndex].startingPiece.transform.position = startingLevelPiecePos;

        // Reset the current tier
        tiers[tierIndex].Reset();

        // Restart, if necessary 
        if(startLevelOnStart)
            SpawnLevelAtStart();
    }

    private void StopScrolling()
    {
        // With canScroll false the speed ramp stops and Update eases the speed down to zero.
        canScroll = false;
        targetScrollingSpeed = 0f;
    }

    private void ContinueScrolling()
    {
        // A revive resumes at the base speed, not the speed reached before game over.
        targetScrollingSpeed = scrollingSpeed;
        canScroll = true;
    }
}
