// The start: does the Unity player's part for the level scene. It makes the scene in code as the scene file
// would hold it, plays it through the stand-in's host (UnityEngine.Engine), and prints what the scene shows.
using System.Collections.Generic;
using UnityEngine;

static class Program
{
    /// <summary>
    /// Thirty frames a second, so the 45, 60 and 30 frame runs below last 1.5 s, 2 s and 1 s, as
    /// the printed step names say, and Time.time grows by this much each frame.
    /// </summary>
    const float FrameTime = 1f / 30f;

    static void Main()
    {
        // Set before the touch below, which is placed from Screen.width and Screen.height: 0.75 ×
        // 1080 = 810 px, right of the 540 px centre, at 960 px up.
        Engine.SetScreenSize(1080, 1920);

        ScrollingGenerator generator = new GameObject("Level").AddComponent<ScrollingGenerator>();
        generator.scrollingAxis = ScrollingGenerator.ScrollingAxis.X;
        generator.scrollingDirection = ScrollingGenerator.ScrollingDirection.Positive;
        generator.numberOfActivePieces = 3;
        generator.scrollingSpeed = 10f;
        generator.scrollingDelta = 0.5f;
        generator.speedIncreasePerSecond = 1f;
        generator.maxSpeed = 20f;
        generator.despawnPieceAt = 15f;
        generator.tiers.Add(MakeTier("Meadow", 40));
        generator.tiers.Add(MakeTier("Canyon", 0));

        GameObject playerObject = new GameObject("Player");
        playerObject.AddComponent<MeshRenderer>();
        GameObject shadow = new GameObject("Shadow");
        shadow.transform.SetParent(playerObject.transform);
        HorizontalMovingPlayer player = playerObject.AddComponent<HorizontalMovingPlayer>();
        player.playerAxis = HorizontalMovingPlayer.PlayerMovementAxis.Z;
        player.tiltingAxis = HorizontalMovingPlayer.PlayerMovementAxis.Y;
        player.animationAxis = HorizontalMovingPlayer.PlayerMovementAxis.Y;
        player.playerSpeed = 6f;
        player.playerSpeedMaxDelta = 0.5f;
        player.blockPositionAt = 3f;
        player.swapPositionAt = 4f;
        player.maxTilting = 20f;
        player.animationRate = 4f;
        player.animationHeight = 0.2f;
        player.renderers.Add(playerObject.GetComponent<MeshRenderer>());
        player.shadow = shadow.transform;

        GameObject trailObject = new GameObject("Trail");
        LineRenderer line = trailObject.AddComponent<LineRenderer>();
        line.endColor = new Color(1f, 1f, 1f, 0.5f);
        ManualTrail trail = trailObject.AddComponent<ManualTrail>();
        trail.target = playerObject.transform;
        trail.trailLength = 4f;
        trail.trailResolution = 8;
        trail.fadeDelay = 0.2f;
        trail.fadeTime = 0.5f;

        // Behaviours made so far get Awake and OnEnable here. Start waits for the first RunFrame,
        // which sends it before that frame's Update, so the first print already follows one Start
        // and one Update.
        Engine.StartPlay();
        Engine.RunFrame(FrameTime);
        Print("Scene loaded", player, line);

        // TriggerEvent runs the listeners at once, inside this call, so the print that follows
        // sees their effect before any further frame runs. A type that nobody listens to does
        // nothing.
        EventManager.TriggerEvent(EventManager.EventTypes.StartGame);
        Print("StartGame", player, line);

        Engine.SetTouches(new Vector2(Screen.width * 0.75f, Screen.height / 2f));
        Engine.RunFrames(45, FrameTime);
        Print("Steering right for 1.5 s", player, line);

        // With no arguments the touch list becomes empty, so touchCount is 0 from the next frame
        // on.
        Engine.SetTouches();
        Engine.RunFrames(60, FrameTime);
        Print("Flying on for 2 s", player, line);

        player.Crashed();
        EventManager.TriggerEvent(EventManager.EventTypes.Crashed);
        EventManager.TriggerEvent(EventManager.EventTypes.GameOver);
        Engine.RunFrames(30, FrameTime);
        Print("Crashed, 1 s later", player, line);

        EventManager.TriggerEvent(EventManager.EventTypes.Reset);
        Engine.RunFrame(FrameTime);
        Print("Reset", player, line);
    }

    static ScrollingGeneratorTier MakeTier(string name, int length)
    {
        GameObject tierObject = new GameObject(name);
        ScrollingGeneratorTier tier = tierObject.AddComponent<ScrollingGeneratorTier>();
        tier.parent = tierObject.transform;
        tier.tierLength = length;
        // 0 through 4 inclusive makes five pieces of 10 units each, and the one with i = 0 gets
        // the name ending in start.
        for (int i = 0; i <= 4; i++)
        {
            GameObject pieceObject = new GameObject(i == 0 ? name + " start" : name + " " + i);
            pieceObject.transform.SetParent(tierObject.transform);
            pieceObject.AddComponent<ScrollingGeneratorPiece>().pieceLength = 10f;
            // The pieces start inactive, so StartPlay, which only activates behaviours on active
            // objects, sends them no Awake or OnEnable.
            pieceObject.SetActive(false);
        }
        // GetChild(0) is the first child parented, which is the piece made with i = 0.
        tier.startingPiece = tierObject.transform.GetChild(0).GetComponent<ScrollingGeneratorPiece>();
        return tier;
    }

    static void Print(string step, HorizontalMovingPlayer player, LineRenderer line)
    {
        List<ScrollingGeneratorPiece> active = new List<ScrollingGeneratorPiece>(Object.FindObjectsOfType<ScrollingGeneratorPiece>());
        // Comparing b with a sorts by x from largest to smallest: pieces at 12.0, -3.5 and 20.0
        // print as 20.0, 12.0, -3.5.
        active.Sort((a, b) => b.transform.position.x.CompareTo(a.transform.position.x));
        List<string> pieces = active.ConvertAll(piece => piece.name + " x=" + piece.transform.position.x.ToString("F1"));
        System.Console.WriteLine("== " + step + " (t=" + Time.time.ToString("F2") + " s)");
        // renderers[0] is the MeshRenderer added to the player object at the top of Main, and its
        // enabled flag is what prints as shown.
        System.Console.WriteLine("   player at " + player.transform.position + ", shown: " + player.renderers[0].enabled);
        System.Console.WriteLine("   pieces: " + (pieces.Count == 0 ? "none" : string.Join(", ", pieces)));
        System.Console.WriteLine("   trail colour: " + line.startColor + " to " + line.endColor);
    }
}
