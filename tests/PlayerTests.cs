/*
 * Drives HorizontalMovingPlayer, ManualTrail, LevelItem and MoveBullet2D through short played
 * scenes and checks their positions, rotations, colours and enabled flags frame by frame. Each
 * test builds its objects in code, sets their fields, calls Play and then advances time with
 * Frames. Every frame is the base class's fixed 0.1 s step, so the expected values can be read as
 * elapsed seconds. Game state changes come in through Fire on EventManager events and touches
 * through Engine.SetTouches, and the assertions pin the expected reaction to each.
 */
using UnityEngine;
using Xunit;
using static EventManager;

public class PlayerTests : SceneTest
{
    /// <summary>
    /// Two touch points that differ only in x, one far right and one far left, used to steer the
    /// player to either side.
    /// </summary>
    static readonly Vector2 RightTouch = new Vector2(1000, 500), LeftTouch = new Vector2(100, 500);

    /// <summary>
    /// Builds a player with one renderer, a shadow and tuned movement values, then starts play and
    /// runs one frame so its start-up code has run before a test sets touches or fires events.
    /// blockPositionAt 2 is the x the steering test expects it to stop at. swapPositionAt 3 lies
    /// beyond that, so wrapping stays out of the way unless a test lowers it.
    /// </summary>
    static HorizontalMovingPlayer Player()
    {
        HorizontalMovingPlayer player = Make<HorizontalMovingPlayer>("Player");
        player.renderers.Add(player.gameObject.AddComponent<MeshRenderer>());
        player.shadow = new GameObject("Shadow").transform;
        player.tiltingAxis = HorizontalMovingPlayer.PlayerMovementAxis.Z;
        player.animationAxis = HorizontalMovingPlayer.PlayerMovementAxis.Y;
        player.playerSpeed = 5f;
        player.playerSpeedMaxDelta = 1f;
        player.blockPositionAt = 2f;
        player.swapPositionAt = 3f;
        player.maxTilting = 20f;
        player.verticalOffset = 2f;
        player.transitionTime = 0.5f;
        player.holdTime = 1f;
        Play();
        Frames(1);
        return player;
    }

    [Fact]
    public void Player_steers_to_the_touched_side_eased_clamped_and_tilted_and_follows_the_game_events()
    {
        HorizontalMovingPlayer player = Player();
        Engine.SetTouches(RightTouch);
        Frames(5);
        // Before StartGame, a held touch must not move the player.
        Assert.Equal(0f, player.transform.position.x);

        Fire(EventTypes.StartGame);
        Frames(5);
        // Five frames is 0.5 s, and at the full playerSpeed of 5 that would be 2.5 units, so 1.5
        // shows the eased start. The z tilt of 110 is 90 plus maxTilting 20 toward the right, and
        // the shadow must copy it.
        Near(1.5f, player.transform.position.x);
        Assert.Equal(Quaternion.Euler(270, 0, 110), player.transform.rotation);
        Assert.Equal(player.transform.rotation, player.shadow.rotation);
        Frames(5);
        // Ten frames in, x is held at blockPositionAt 2 instead of running on.
        Assert.Equal(2f, player.transform.position.x);

        Engine.SetTouches(LeftTouch);
        Frames(10);
        // Steering left mirrors the tilt to 90 minus 20, and x has come back toward the middle.
        Assert.Equal(Quaternion.Euler(270, 0, 70), player.transform.rotation);
        Near(0.5f, player.transform.position.x);

        Fire(EventTypes.GameOver);
        Frames(5);
        // GameOver freezes x, so the value read after five frames stays put for five more. Revive
        // lets the player move left again.
        float stopped = player.transform.position.x;
        Frames(5);
        Assert.Equal(stopped, player.transform.position.x);
        Fire(EventTypes.Revive);
        Frames(5);
        Assert.True(player.transform.position.x < stopped);

        // Crashed hides the renderer, and Reset brings it back and recentres x within a frame.
        player.Crashed();
        Assert.False(player.renderers[0].enabled);
        Fire(EventTypes.Reset);
        Frames(1);
        Assert.True(player.renderers[0].enabled);
        Assert.Equal(0f, player.transform.position.x);
    }

    [Fact]
    public void FlyUp_lifts_by_verticalOffset_holds_for_the_upgraded_hold_time_and_comes_down_over_the_bob()
    {
        HorizontalMovingPlayer player = Player();
        player.animationRate = 2f;
        player.animationHeight = 0.4f;
        // Upgrade is given 0.5 before FlyUp, so the hold being checked is the upgraded one, not
        // the plain holdTime of 1.
        player.Upgrade(0.5f);
        player.FlyUp();
        Frames(5);
        // While up, y is verticalOffset 2 plus a sine bob of half animationHeight (0.2) at
        // animationRate 2, taken at the current Time.time. After sixteen frames (1.6 s) only the
        // bob remains, so the player has come down.
        Near(2f + Mathf.Sin(Time.time * 2f) * 0.2f, player.transform.position.y);
        Frames(5);
        Near(2f + Mathf.Sin(Time.time * 2f) * 0.2f, player.transform.position.y);
        Frames(6);
        Near(Mathf.Sin(Time.time * 2f) * 0.2f, player.transform.position.y);
    }

    [Fact]
    public void Player_wraps_to_the_other_side_past_swapPositionAt()
    {
        HorizontalMovingPlayer player = Player();
        // Lowering swapPositionAt below blockPositionAt lets x pass 1 while steering right, so the
        // player is expected to reappear at a negative x rather than be clamped.
        player.swapPositionAt = 1f;
        Fire(EventTypes.StartGame);
        Engine.SetTouches(RightTouch);
        Frames(5);
        Near(-1.425f, player.transform.position.x);
    }

    [Fact]
    public void Trail_follows_the_target_one_slot_a_frame_fades_out_on_Crashed_and_is_restored_on_Reset()
    {
        Transform target = new GameObject("Target").transform;
        LineRenderer line = Make<LineRenderer>("Trail");
        line.endColor = new Color(1, 1, 1, 0.5f);
        ManualTrail trail = line.gameObject.AddComponent<ManualTrail>();
        trail.target = target;
        // A trailLength of 2 split by a trailResolution of 4 gives five points spaced 0.5 along x,
        // so point 4 is checked at x 2.
        trail.trailLength = 2f;
        trail.trailResolution = 4;
        trail.fadeDelay = 0.2f;
        trail.fadeTime = 0.5f;
        Play();
        Frames(1);
        Assert.Equal(5, line.positionCount);
        Assert.Equal(new Vector3(2, 0, 0), line.GetPosition(4));

        // After the target rises, point 1 takes y 1 on the next frame while point 2 still holds 0
        // and picks up 1 only one frame later, so the move passes one slot along each frame.
        target.position = new Vector3(0, 1, 0);
        Frames(1);
        Assert.Equal(new Vector3(0.5f, 1, 0), line.GetPosition(1));
        Assert.Equal(new Vector3(1, 0, 0), line.GetPosition(2));
        Frames(1);
        Assert.Equal(new Vector3(1, 1, 0), line.GetPosition(2));

        // After Crashed the trail stops following: the target is moved back to 0, yet point 0
        // keeps y 1. The start alpha is still 1 one frame in, inside fadeDelay 0.2, and both ends
        // reach 0 by 0.6 s.
        Fire(EventTypes.Crashed);
        target.position = Vector3.zero;
        Frames(1);
        Assert.Equal(1f, line.startColor.a);
        Frames(5);
        Assert.Equal(0f, line.startColor.a);
        Assert.Equal(0f, line.endColor.a);
        Assert.Equal(1f, line.GetPosition(0).y);

        // Reset restores the colours at once, start alpha 1 and the end alpha of 0.5 set above. On
        // the next frame the trail follows the target again.
        Fire(EventTypes.Reset);
        Assert.Equal(1f, line.startColor.a);
        Assert.Equal(0.5f, line.endColor.a);
        Frames(1);
        Assert.Equal(0f, line.GetPosition(0).y);
    }

    [Fact]
    public void Collectable_is_renamed_hides_on_Collect_and_puts_back_what_its_flags_name_on_disable()
    {
        LevelItem item = Make<LevelItem>();
        item.itemName = "Coin";
        item.renderers = new Renderer[] { item.gameObject.AddComponent<MeshRenderer>() };
        item.colliders = new Collider[] { item.gameObject.AddComponent<BoxCollider>() };
        item.collectParticle = Child<ParticleSystem>(item);
        // All four reset flags are set, so disabling is expected to undo everything that Collect
        // hid and the position moved below.
        item.disableRenderers = item.resetRenderers = item.resetLocalPosition = item.resetScale = true;
        Play();
        Frames(1);
        Assert.Equal("Coin", item.gameObject.name);

        // Collect hides the renderers and colliders and plays the particle.
        item.Collect();
        Assert.False(item.renderers[0].enabled);
        Assert.False(item.colliders[0].enabled);
        Assert.True(item.collectParticle.isPlaying);

        item.transform.localPosition = new Vector3(3, 0, 0);
        // Deactivating runs the restore: renderers and colliders come back on, the particle stops,
        // and the local position returns to zero.
        item.gameObject.SetActive(false);
        Assert.True(item.renderers[0].enabled);
        Assert.True(item.colliders[0].enabled);
        Assert.False(item.collectParticle.isPlaying);
        Assert.Equal(Vector3.zero, item.transform.localPosition);

        item.gameObject.SetActive(true);
        // A clone made with Object.Instantiate is disabled to check that resetScale gives it a
        // scale of one too.
        LevelItem pooled = Object.Instantiate(item);
        pooled.gameObject.SetActive(false);
        Assert.Equal(Vector3.one, pooled.transform.localScale);
    }

    [Fact]
    public void Bullet_moves_and_on_a_hit_plays_its_particle_hides_and_deactivates_and_comes_back_whole()
    {
        MoveBullet2D bullet = Make<MoveBullet2D>();
        bullet.gameObject.AddComponent<SpriteRenderer>();
        bullet.gameObject.AddComponent<BoxCollider2D>();
        bullet.shadow = new GameObject("Shadow");
        bullet.particle = Child<ParticleSystem>(bullet);
        bullet.speed = new Vector2(10, 0);
        bullet.particleTime = 0.3f;
        Play();
        // A speed of 10 over two 0.1 s frames moves the bullet to x 2.
        Frames(2);
        Near(new Vector3(2, 0, 0), bullet.transform.position);

        // A trigger entry is sent by message, with a fresh 2D collider as the other object. The
        // bullet must stop where it is, play its particle and hide its renderer, collider and
        // shadow. It then deactivates once particleTime 0.3 has run out, which the third frame
        // after the hit reaches.
        bullet.gameObject.SendMessage("OnTriggerEnter2D", Make<BoxCollider2D>());
        Frames(2);
        Near(new Vector3(2, 0, 0), bullet.transform.position);
        Assert.True(bullet.particle.isPlaying);
        Assert.False(bullet.GetComponent<SpriteRenderer>().enabled);
        Assert.False(bullet.GetComponent<Collider2D>().enabled);
        Assert.False(bullet.shadow.activeSelf);
        Frames(1);
        Assert.False(bullet.gameObject.activeSelf);

        // Reactivating restores the renderer and shadow, and movement resumes from x 2.
        bullet.gameObject.SetActive(true);
        Assert.True(bullet.GetComponent<SpriteRenderer>().enabled);
        Assert.True(bullet.shadow.activeSelf);
        Frames(1);
        Near(new Vector3(3, 0, 0), bullet.transform.position);

        // With no particle assigned, a hit deactivates the bullet at once, before any frame runs.
        bullet.particle = null;
        bullet.gameObject.SendMessage("OnTriggerEnter2D", Make<BoxCollider2D>());
        Assert.False(bullet.gameObject.activeSelf);
    }
}
