/*
 * Builds scrolling levels from tiers of inactive pieces, drives them with frames and EventManager
 * events, and checks piece positions, recycling, speed changes, tier switches and each kind of
 * theme change. Level and Start are called in that order: Level makes the generator and its tiers,
 * and Start adds tier-0 themes, plays a frame, fires StartGame and only then begins counting
 * LevelPieceSpawn events. Pieces then advances frames by spawn count rather than by time, so theme
 * checks line up with the spawns that drive them. Expected values assume frames of 0.1 s, which
 * with scrollingSpeed 10 gives the step of 1 a frame.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static EventManager;

public class LevelTests : SceneTest
{
    /// <summary>
    /// The generator made by the last Level call; Tier reads its tiers from here.
    /// </summary>
    ScrollingGenerator generator;
    /// <summary>
    /// LevelPieceSpawn events counted since Start subscribed; Pieces waits on this count.
    /// </summary>
    int spawned;

    /// <summary>
    /// Tiers of a starting piece and five pieces, each 10 long, as inactive children. The level
    /// moves 1 a frame along +x and a new piece comes every 10 frames.
    /// </summary>
    ScrollingGenerator Level(params int[] tierLengths)
    {
        generator = Make<ScrollingGenerator>("Level");
        // Two pieces besides the starting one: the tests expect three active pieces, at -20, -10
        // and 0, once StartGame fires.
        generator.numberOfActivePieces = 2;
        generator.scrollingSpeed = 10f;
        // With maxSpeed equal to scrollingSpeed, any speed increase is capped at the starting 10
        // unless a test raises maxSpeed.
        generator.maxSpeed = 10f;
        generator.scrollingDelta = 100f;
        // Just under 10: a piece starting at 0 goes past it on its tenth frame and is despawned.
        generator.despawnPieceAt = 9.5f;
        for (int t = 0; t < tierLengths.Length; t++)
        {
            ScrollingGeneratorTier tier = Make<ScrollingGeneratorTier>("Tier" + t);
            tier.parent = tier.transform;
            tier.tierLength = tierLengths[t];
            tier.canChangeTheme = true;
            for (int i = 0; i < 6; i++)
            {
                // Names begin with the tier index, as in "0start" or "1piece3", which is what the
                // StartsWith("1") checks rely on.
                ScrollingGeneratorPiece piece = Child<ScrollingGeneratorPiece>(tier, t + (i == 0 ? "start" : "piece" + i));
                piece.pieceLength = 10f;
                piece.gameObject.SetActive(false);
            }
            // Child 0 is the piece made with i == 0, the one named start.
            tier.startingPiece = tier.transform.GetChild(0).GetComponent<ScrollingGeneratorPiece>();
            generator.tiers.Add(tier);
        }
        return generator;
    }

    ScrollingGeneratorTier Tier(int index) => generator.tiers[index];

    /// <summary>
    /// FindObjectsOfType finds only active objects, so this lists the pieces currently in play.
    /// </summary>
    static List<ScrollingGeneratorPiece> Active() => Object.FindObjectsOfType<ScrollingGeneratorPiece>().ToList();
    /// <summary>
    /// Sorted so positions compare in a fixed order whatever order the pieces are found in.
    /// </summary>
    static float[] Xs() => Active().Select(p => p.transform.position.x).OrderBy(x => x).ToArray();

    void Start(params ScrollingGeneratorThemeChange[] tierThemes)
    {
        Tier(0).themeChange.AddRange(tierThemes);
        Play();
        Frames(1);
        Fire(EventTypes.StartGame);
        // Subscribed after StartGame, so pieces laid out when the level starts are not counted,
        // only later spawns.
        EventManager.StartListening(EventTypes.LevelPieceSpawn, () => spawned++);
    }

    /// <summary>Runs frames until that many more pieces have been spawned.</summary>
    void Pieces(int count)
    {
        // Loops with no frame limit; the single-entry random theme test wraps a call in a timed
        // task so that a spawn that never comes fails instead of hanging.
        for (int target = spawned + count; spawned < target;) Frames(1);
    }

    [Fact]
    public void Level_starts_on_StartGame_scrolls_recycles_eases_to_a_stop_revives_and_resets()
    {
        // scrollingDelta 2 makes speed changes take several frames, so the easing after GameOver
        // and Revive can be seen.
        Level(0).scrollingDelta = 2f;
        ScrollingGeneratorPiece start = Tier(0).startingPiece;
        Play();
        // The level waits for StartGame, so a played frame leaves every piece inactive.
        Frames(1);
        Assert.Empty(Active());

        Fire(EventTypes.StartGame);
        Assert.Equal(new[] { -20f, -10f, 0f }, Xs());
        // Nine frames move the pieces to -11, -1 and 9; 9 is still short of despawnPieceAt 9.5.
        Frames(9);
        Assert.Equal(new[] { -11f, -1f, 9f }, Xs());
        // At 10 the starting piece passes 9.5 and is despawned, the others move to -10 and 0, and
        // a new piece fills -20.
        Frames(1);
        Assert.False(start.gameObject.activeSelf);
        Assert.Equal(new[] { -20f, -10f, 0f }, Xs());

        Fire(EventTypes.GameOver);
        // One frame after GameOver the first piece moves 0.8 instead of 1, from -20 to -19.2: the
        // speed has dropped from 10 to 8.
        Frames(1);
        Assert.Equal(-19.2f, Xs()[0], 3);
        // Ten more frames are enough to stop; five further frames then change nothing.
        Frames(10);
        float[] stopped = Xs();
        Frames(5);
        Assert.Equal(stopped, Xs());

        Fire(EventTypes.Revive);
        // Speed climbs back from 0 by the same step, so the first frame after Revive moves 0.2.
        Frames(1);
        Assert.Equal(stopped[0] + 0.2f, Xs()[0], 3);

        Fire(EventTypes.GameOver);
        // Reset follows GameOver here; with startLevelOnStart off it deactivates every piece and
        // puts the starting piece back at the origin, ready for another StartGame.
        Fire(EventTypes.Reset);
        Assert.Empty(Active());
        Assert.Equal(Vector3.zero, start.transform.position);
        Fire(EventTypes.StartGame);
        Assert.Equal(3, Active().Count);
    }

    [Fact]
    public void Speed_ramps_by_speedIncreasePerSecond_up_to_maxSpeed()
    {
        // Speed starts at 10 and gains 1 each 0.1 s frame, reaching the cap of 15 on the fifth
        // frame.
        Level(0).speedIncreasePerSecond = 10f;
        generator.maxSpeed = 15f;
        Start();
        ScrollingGeneratorPiece start = Tier(0).startingPiece;
        Frames(1);
        // The first frame already runs at 11, so the starting piece moves from 0 to 1.1.
        Assert.Equal(1.1f, start.transform.position.x, 3);
        Frames(8);
        float before = Xs()[0];
        Frames(1);
        // By the tenth frame the speed is held at 15, so one frame moves 1.5.
        Assert.Equal(1.5f, Xs()[0] - before, 3);
    }

    [Fact]
    public void After_tierLength_the_next_tier_and_its_starting_piece_take_over()
    {
        // Tier 0 is 20 long, room for its starting piece and one more 10-long piece, so tier 1's
        // starting piece is the third piece laid out at StartGame.
        Level(20, 0);
        Start();
        Assert.True(Tier(1).startingPiece.gameObject.activeSelf);
        // Two spawns push out the two tier-0 pieces, leaving only tier-1 pieces in play.
        Pieces(2);
        Assert.All(Active(), p => Assert.StartsWith("1", p.name));
    }

    [Fact]
    public void The_level_starts_from_startingTierIndex_and_Reset_puts_that_tiers_starting_piece_back()
    {
        Level(0, 0).startingTierIndex = 1;
        Start();
        Assert.All(Active(), p => Assert.StartsWith("1", p.name));
        // By the first spawn the tier-1 starting piece has passed 9.5 and been despawned, so
        // finding it at zero afterwards is Reset's doing.
        Pieces(1);
        Fire(EventTypes.Reset);
        Assert.Equal(Vector3.zero, Tier(1).startingPiece.transform.position);
    }

    [Fact]
    public void With_startLevelOnStart_the_level_starts_on_Start_and_restarts_on_Reset_and_quitting_resets()
    {
        Level(0).startLevelOnStart = true;
        Play();
        // No StartGame is fired: the first frame alone starts the level.
        Frames(1);
        Assert.Equal(3, Active().Count);
        // Reset while the level runs leaves three pieces in play.
        Fire(EventTypes.Reset);
        Assert.Equal(3, Active().Count);
        Fire(EventTypes.GameOver);
        Fire(EventTypes.Reset);
        // After GameOver, Reset lays the level out afresh at -20, -10 and 0, as StartGame would.
        Assert.Equal(new[] { -20f, -10f, 0f }, Xs());

        Fire(EventTypes.GameOver);
        // Quitting after GameOver leaves the level restarted, as a Reset would.
        Application.Quit();
        Assert.Equal(3, Active().Count);
    }

    [Fact]
    public void On_the_Y_axis_scrolling_negative_pieces_go_above_and_despawn_below()
    {
        // Scrolling downwards along y: new pieces are laid out above the start at 10 and 20, and
        // pieces despawn once they pass -9.5.
        Level(0).scrollingAxis = ScrollingGenerator.ScrollingAxis.Y;
        generator.scrollingDirection = ScrollingGenerator.ScrollingDirection.Negative;
        generator.despawnPieceAt = -9.5f;
        Start();
        Assert.Equal(new[] { 0f, 10f, 20f }, Active().Select(p => p.transform.position.y).OrderBy(y => y));
        Pieces(1);
        Assert.False(Tier(0).startingPiece.gameObject.activeSelf);
        Assert.Equal(new[] { 0f, 10f, 20f }, Active().Select(p => p.transform.position.y).OrderBy(y => y));
    }

    [Fact]
    public void The_theme_order_is_shared_and_the_manager_switches_its_themes_along_it()
    {
        Level(0);
        ScrollingGeneratorThemeManager manager = Make<ScrollingGeneratorThemeManager>();
        // The manager switches theme on every second piece.
        manager.changeThemeAfter = manager.resetCounterAfter = 2;
        int[] switched = new int[8];
        for (int i = 0; i < 8; i++)
        {
            // Eight theme objects with ids 0 to 7, each counting its switches in switched[id].
            ScrollingGeneratorThemeEvents theme = Child<ScrollingGeneratorThemeEvents>(manager);
            theme.themeID = i;
            // Copied so each listener keeps its own index; a lambda capturing i would see the loop
            // variable's final value.
            int id = i;
            theme.events.AddListener(() => switched[id]++);
            manager.themeObjects.Add(theme);
        }
        generator.themeManagers.Add(manager);
        Start();

        int[] order = ScrollingGeneratorThemeOrder.GetThemes();
        // These asserts pin down the order's shape: 12 slots, starting at 0, made of pairs of an
        // even id followed by the next odd id.
        Assert.Equal(12, order.Length);
        Assert.Equal(0, order[0]);
        for (int i = 1; i < 12; i += 2)
        {
            Assert.Contains(order[i - 1], new[] { 0, 2, 4, 6 });
            Assert.Equal(order[i - 1] + 1, order[i]);
        }
        // Theme 0 is switched in once when the level starts.
        Assert.Equal(new[] { 1, 0, 0, 0, 0, 0, 0, 0 }, switched);
        Pieces(1);
        // One piece is not enough; the second piece switches to order[1], which is 1.
        Assert.Equal(0, switched[1]);
        Pieces(1);
        Assert.Equal(1, switched[1]);
        Pieces(2);
        // Two more pieces move on to order[2].
        Assert.Equal(1, switched[order[2]]);
    }

    [Fact]
    public void CreateThemeOrder_from_a_row_keeps_the_slots_before_it_and_from_the_last_slot_makes_a_new_order()
    {
        // The order is shared static state, so the test builds a fresh one before comparing.
        ScrollingGeneratorThemeOrder.Initialise();
        ScrollingGeneratorThemeOrder.CreateThemeOrder();
        // Cloned so the comparison keeps the values from before CreateThemeOrder(5), even if the
        // same array is rewritten.
        int[] before = (int[])ScrollingGeneratorThemeOrder.GetThemes().Clone();
        ScrollingGeneratorThemeOrder.CreateThemeOrder(5);
        int[] after = ScrollingGeneratorThemeOrder.GetThemes();
        // Slots 0 to 5 survive a rebuild from slot 5; the rest are new even-odd pairs, checked
        // from slots 6 and 7.
        Assert.Equal(before.Take(6), after.Take(6));
        for (int i = 7; i < 12; i += 2) Assert.Equal(after[i - 1] + 1, after[i]);

        ScrollingGeneratorThemeOrder.CreateThemeOrder(11);
        // From slot 11, the last, a different array comes back.
        Assert.NotSame(after, ScrollingGeneratorThemeOrder.GetThemes());
    }

    /// <summary>
    /// Material and textures are fresh objects, so Same checks can tell which texture the theme put
    /// in each slot.
    /// </summary>
    static ScrollingGeneratorThemeMaterial MaterialTheme(int textures, out Material material)
    {
        ScrollingGeneratorThemeMaterial theme = Make<ScrollingGeneratorThemeMaterial>();
        theme.tierMainMaterial = material = new Material(Shader.Find("Blend"));
        theme.materialThemes.AddRange(Enumerable.Range(0, textures).Select(i => new Texture2D(1, 1)));
        return theme;
    }

    [Fact]
    public void Material_theme_fades_the_next_texture_in_through_the_free_slot_and_resets()
    {
        Level(0);
        ScrollingGeneratorThemeMaterial theme = MaterialTheme(3, out Material material);
        System.Collections.Generic.List<Texture> textures = theme.materialThemes;
        theme.materialSwapTime = 0.5f;
        // Every piece changes the texture.
        theme.changeThemeAfter = theme.resetCounterAfter = 1;
        Start(theme);
        // The first texture starts in _BaseTexture, with _Blend 0 showing it.
        Assert.Same(textures[0], material.GetTexture("_BaseTexture"));
        Assert.Equal(0f, material.GetFloat("_Blend"));

        Pieces(1);
        Assert.Same(textures[1], material.GetTexture("_OverlayTexture"));
        // The swap starts on the spawn frame: one 0.1 s frame of the 0.5 s swap gives a blend of
        // 0.2.
        Assert.Equal(0.2f, material.GetFloat("_Blend"), 3);
        Frames(5);
        // Five frames finish the swap with the overlay fully shown.
        Assert.Equal(1f, material.GetFloat("_Blend"));
        // The next texture goes into _BaseTexture, the slot hidden at blend 1, and the blend runs
        // back to 0, so the fade direction alternates with each change.
        Pieces(1);
        Frames(5);
        Assert.Same(textures[2], material.GetTexture("_BaseTexture"));
        Assert.Equal(0f, material.GetFloat("_Blend"));

        Pieces(1);
        Fire(EventTypes.Reset);
        // Reset returns to the first texture in _BaseTexture with blend 0.
        Frames(5);
        Assert.Same(textures[0], material.GetTexture("_BaseTexture"));
        Assert.Equal(0f, material.GetFloat("_Blend"));
    }

    [Fact]
    public void Material_theme_switched_by_the_manager_shows_the_first_slots_texture_at_once_and_fades_to_the_next()
    {
        Level(0);
        ScrollingGeneratorThemeMaterial theme = MaterialTheme(8, out Material material);
        ScrollingGeneratorThemeManager manager = Make<ScrollingGeneratorThemeManager>();
        manager.themeObjects.Add(theme);
        manager.switchTime = 0.5f;
        manager.changeThemeAfter = manager.resetCounterAfter = 1;
        generator.themeManagers.Add(manager);
        Start();
        // Switched in by the manager, the first texture is shown at once from _OverlayTexture at
        // blend 1 instead of fading.
        Assert.Same(theme.materialThemes[0], material.GetTexture("_OverlayTexture"));
        Assert.Equal(1f, material.GetFloat("_Blend"));
        Pieces(1);
        Frames(5);
        // The next texture then fades in through the free _BaseTexture slot over switchTime.
        Assert.Same(theme.materialThemes[1], material.GetTexture("_BaseTexture"));
        Assert.Equal(0f, material.GetFloat("_Blend"));
    }

    [Fact]
    public void Material_theme_in_random_order_always_takes_another_texture()
    {
        Level(0);
        ScrollingGeneratorThemeMaterial theme = MaterialTheme(2, out Material material);
        theme.randomOrder = true;
        theme.changeThemeAfter = theme.resetCounterAfter = 1;
        Start(theme);
        // With two textures and each pick differing from the current one, the two changes go to
        // texture 1 and then texture 0, each into the slot that was free.
        Pieces(2);
        Assert.Same(theme.materialThemes[1], material.GetTexture("_OverlayTexture"));
        Assert.Same(theme.materialThemes[0], material.GetTexture("_BaseTexture"));
    }

    [Fact]
    public void Themes_in_random_order_with_a_single_entry_keep_it()
    {
        Level(0);
        ScrollingGeneratorThemeMaterial material = MaterialTheme(1, out _);
        material.randomOrder = true;
        ScrollingGeneratorThemeMesh mesh = Make<ScrollingGeneratorThemeMesh>();
        mesh.meshes.Add(new Mesh());
        mesh.randomOrder = true;
        ScrollingGeneratorThemeParticles particles = Make<ScrollingGeneratorThemeParticles>();
        particles.particles.Add(Make<ParticleSystem>());
        particles.colors.Add(Color.white);
        particles.randomOrder = true;
        ScrollingGeneratorThemeSprite sprite = Make<ScrollingGeneratorThemeSprite>();
        sprite.targetA = Child<SpriteRenderer>(sprite);
        sprite.targetB = Child<SpriteRenderer>(sprite);
        sprite.sprites.Add(NewSprite("day"));
        sprite.randomOrder = true;
        ScrollingGeneratorThemeSpriteColor colour = Make<ScrollingGeneratorThemeSpriteColor>();
        colour.targetSprites = Child<SpriteRenderer>(colour);
        colour.spriteColors.Add(Color.white);
        colour.randomOrder = true;
        // One entry each, so a random pick that must differ from the current entry has nothing
        // else to take.
        ScrollingGeneratorThemeChange[] themes = { material, mesh, particles, sprite, colour };
        foreach (ScrollingGeneratorThemeChange theme in themes)
            theme.changeThemeAfter = theme.resetCounterAfter = 1;
        Start(themes);
        // A theme change that never ends fails here instead of hanging the run.
        Assert.True(System.Threading.Tasks.Task.Run(() => Pieces(1)).Wait(5000));
    }

    [Fact]
    public void Mesh_theme_swaps_registered_meshes_and_off_screen_only_ones_wait_until_enabled()
    {
        Level(0);
        Mesh[] meshes = { new Mesh(), new Mesh() };
        ScrollingGeneratorThemeMesh theme = Make<ScrollingGeneratorThemeMesh>();
        theme.meshes.AddRange(meshes);
        theme.changeThemeAfter = theme.resetCounterAfter = 1;
        MeshFilter[] filters = new MeshFilter[3];
        for (int i = 0; i < 3; i++)
        {
            filters[i] = Make<MeshFilter>();
            filters[i].gameObject.AddComponent<MeshRenderer>();
            // Filter 0 takes a new mesh at once; filters 1 and 2 may only change while off screen.
            filters[i].gameObject.AddComponent<ScrollingGeneratorMesh>().changeOnlyOffScreen = i > 0;
        }
        // A disabled renderer makes filter 2 count as off screen, so it takes meshes at once like
        // filter 0.
        filters[2].GetComponent<MeshRenderer>().enabled = false;
        Start(theme);
        Assert.Same(meshes[0], filters[0].mesh);
        // Filter 1 is on screen, so its mesh is held back.
        Assert.Null(filters[1].mesh);
        Assert.Same(meshes[0], filters[2].mesh);

        Pieces(1);
        Assert.Same(meshes[1], filters[0].mesh);
        Assert.Null(filters[1].mesh);
        Assert.Same(meshes[1], filters[2].mesh);
        // Disabling and enabling the object applies the mesh it was holding, the latest one.
        filters[1].gameObject.SetActive(false);
        filters[1].gameObject.SetActive(true);
        Assert.Same(meshes[1], filters[1].mesh);
    }

    [Fact]
    public void Particle_theme_fades_systems_out_and_in_stops_the_old_one_and_recolours_a_shared_one()
    {
        Level(0);
        ParticleSystem a = Make<ParticleSystem>(), b = Make<ParticleSystem>();
        Color[] colors = { Color.white, new Color(1, 0, 0), new Color(0, 1, 0), new Color(0, 0, 1) };
        ScrollingGeneratorThemeParticles theme = Make<ScrollingGeneratorThemeParticles>();
        // Slot 2 holds no system, and slots 3 and 0 both hold a, so the cycle covers fading to
        // nothing and a change from a system to itself.
        theme.particles.AddRange(new[] { a, b, null, a });
        theme.colors.AddRange(colors);
        theme.particleFadeTime = 0.5f;
        theme.changeThemeAfter = theme.resetCounterAfter = 1;
        Start(theme);
        Assert.True(a.isPlaying);

        Pieces(1);
        Frames(5);
        // After the 0.5 s fade, a is stopped and b plays in colour 1.
        Assert.False(a.isPlaying);
        Assert.True(b.isPlaying);
        Near(colors[1], b.main.startColor.color);
        // Moving to the empty slot only fades b out: one frame in, its alpha is partway down.
        Pieces(1);
        Frames(1);
        Assert.InRange(b.main.startColor.color.a, 0.01f, 0.99f);
        Frames(4);
        Assert.False(b.isPlaying);
        Assert.Equal(0f, b.main.startColor.color.a);
        Pieces(1);
        Frames(5);
        // Slot 3 brings a back, playing in blue.
        Assert.True(a.isPlaying);
        Near(colors[3], a.main.startColor.color);
        Pieces(1);
        Frames(5);
        Assert.True(a.isPlaying);
        // From slot 3 to slot 0, a stays playing and only its colour changes, to white.
        Near(colors[0], a.main.startColor.color);

        Pieces(1);
        // Reset goes back to slot 0: a playing in white.
        Fire(EventTypes.Reset);
        Frames(5);
        Assert.True(a.isPlaying);
        Near(colors[0], a.main.startColor.color);
    }

    [Fact]
    public void Sprite_theme_cross_fades_the_two_renderers_and_swaps_their_roles()
    {
        Level(0);
        Sprite[] sprites = { NewSprite("day"), NewSprite("night") };
        ScrollingGeneratorThemeSprite theme = Make<ScrollingGeneratorThemeSprite>();
        theme.targetA = Child<SpriteRenderer>(theme);
        theme.targetB = Child<SpriteRenderer>(theme);
        theme.sprites.AddRange(sprites);
        theme.fadeTime = 0.5f;
        theme.changeThemeAfter = theme.resetCounterAfter = 1;
        Start(theme);
        Assert.Same(sprites[0], theme.targetA.sprite);
        // targetB starts transparent as the idle renderer.
        Assert.Equal(0f, theme.targetB.color.a);

        Pieces(1);
        // The next sprite goes to the hidden renderer, and targetA's sorting order rises to 1 so
        // it sits on top while it fades out.
        Assert.Same(sprites[1], theme.targetB.sprite);
        Assert.Equal(1, theme.targetA.sortingOrder);
        Frames(5);
        Assert.Equal(0f, theme.targetA.color.a);
        Assert.Equal(1f, theme.targetB.color.a);
        Pieces(1);
        Frames(5);
        // The roles have swapped: targetA takes the next sprite, wrapped back to the first, and
        // targetB is now on top and faded out.
        Assert.Same(sprites[0], theme.targetA.sprite);
        Assert.Equal(1, theme.targetB.sortingOrder);
        Assert.Equal(0f, theme.targetB.color.a);
    }

    [Fact]
    public void Sprite_colour_theme_fades_the_renderer_to_the_next_colour()
    {
        Level(0);
        ScrollingGeneratorThemeSpriteColor theme = Make<ScrollingGeneratorThemeSpriteColor>();
        theme.targetSprites = Child<SpriteRenderer>(theme);
        theme.spriteColors.AddRange(new[] { new Color(1, 0, 0), new Color(0, 0, 1) });
        theme.fadeTime = 1f;
        theme.changeThemeAfter = theme.resetCounterAfter = 1;
        Start(theme);
        Near(new Color(1, 0, 0), theme.targetSprites.color);
        Pieces(1);
        Frames(4);
        // Four frames plus the spawn frame are 0.5 s of the 1 s fade, halfway from red to blue.
        Near(new Color(0.5f, 0, 0.5f), theme.targetSprites.color);
        Frames(5);
        Near(new Color(0, 0, 1), theme.targetSprites.color);
    }

    [Fact]
    public void Event_theme_fires_on_the_changeThemeAfter_th_piece_of_each_cycle()
    {
        Level(0);
        ScrollingGeneratorThemeEvents theme = Make<ScrollingGeneratorThemeEvents>();
        theme.changeThemeAfter = 2;
        // Fires on the second piece of each three-piece cycle, so pieces 2 and 5 here.
        theme.resetCounterAfter = 3;
        int fired = 0;
        theme.events.AddListener(() => fired++);
        Start(theme);
        Pieces(1);
        Assert.Equal(0, fired);
        Pieces(1);
        Assert.Equal(1, fired);
        // Pieces 3 to 5: piece 3 ends the first cycle and piece 5 is the second of the next.
        Pieces(3);
        Assert.Equal(2, fired);
    }
}
