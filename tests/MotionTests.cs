/*
 * Exercises the motion and appearance components one at a time: each test builds a component on a
 * new object, sets its fields, plays, and steps frames to compare transforms or colours with the
 * values expected at those times. Frames are 0.1 s, so ten frames make one second in the worked
 * values below. Several components also answer EventManager's Reset event or a Reset method, and
 * the tests check what state each returns to.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static EventManager;

public class MotionTests : SceneTest
{
    [Fact]
    public void MovePingPong_waits_moves_out_and_back_loops_and_Reset_stops_it_where_it_began()
    {
        MovePingPong mover = Make<MovePingPong>();
        mover.travelDistance = new Vector3(2, 0, 0);
        mover.delayOnStart = mover.forwardWaitTime = mover.backwardWaitTime = 0.2f;
        mover.forwardTravelTime = mover.backwardTravelTime = 0.5f;
        Play();
        mover.Initialise();
        Frames(1);
        Assert.Equal(0f, mover.transform.localPosition.x);
        // Seven frames, 0.7 s, cover the 0.2 s start delay and the 0.5 s trip out to x=2.
        Frames(6);
        Near(2f, mover.transform.localPosition.x);
        // The wait and the trip back bring it to 0, and three frames on it is heading out again.
        Frames(6);
        Near(0f, mover.transform.localPosition.x);
        Frames(3);
        Assert.True(mover.transform.localPosition.x > 0f);

        // x is above 0 when Reset is called, so the zero after ten frames shows it ends where it
        // began and stays there.
        mover.Reset();
        Frames(10);
        Assert.Equal(0f, mover.transform.localPosition.x);
    }

    [Fact]
    public void MoveSmooth_eases_between_its_enable_position_and_the_range_and_goes_back_when_disabled()
    {
        MoveSmooth mover = Make<MoveSmooth>();
        mover.transform.position = new Vector3(1, 0, 0);
        mover.movementRange = new Vector3(2, 0, 0);
        // With rate 0.5 it is halfway along the 2-unit range after 1 s, at 2, and at the end, 3,
        // after 2 s, counting from where it was when enabled.
        mover.rate = 0.5f;
        Play();
        Frames(10);
        Near(2f, mover.transform.position.x);
        Frames(10);
        Near(3f, mover.transform.position.x);
        // Disabling puts it straight back at the enable position, with no frame needed.
        mover.enabled = false;
        Assert.Equal(1f, mover.transform.position.x);
    }

    [Fact]
    public void StaticMovement_adds_its_speed_every_frame()
    {
        StaticMovement mover = Make<StaticMovement>();
        // Speed is added per frame, not per second: three frames of 0.5 give 1.5.
        mover.speed = new Vector3(0.5f, 0, 0);
        Play();
        Frames(3);
        Near(1.5f, mover.transform.position.x);
    }

    [Fact]
    public void Rotate_spins_at_speed_degrees_a_second_and_restores_the_angles_when_disabled()
    {
        Rotate rotate = Make<Rotate>();
        rotate.transform.eulerAngles = new Vector3(0, 0, 10);
        rotate.rotation = new Vector3(0, 0, 1);
        // 90 degrees a second for ten 0.1 s frames adds 90 to the starting 10.
        rotate.speed = 90f;
        Play();
        Frames(10);
        Near(100f, rotate.transform.eulerAngles.z);
        rotate.enabled = false;
        Near(10f, rotate.transform.eulerAngles.z);
    }

    [Fact]
    public void RotatePingPong_waits_rotates_forward_waits_rotates_back_and_Reset_stops_it()
    {
        RotatePingPong rotate = Make<RotatePingPong>();
        rotate.forwardRotation = new Vector3(0, 0, 90);
        rotate.backwardRotation = new Vector3(0, 0, -90);
        rotate.delayOnStart = rotate.forwardWaitTime = rotate.backwardWaitTime = 0.2f;
        rotate.forwardRotationTime = rotate.backwardRotationTime = 0.5f;
        Play();
        rotate.Initialise();
        Frames(2);
        Assert.Equal(0f, rotate.transform.eulerAngles.z);
        Frames(7);
        Near(45f, rotate.transform.eulerAngles.z);
        Frames(5);
        Near(0f, rotate.transform.eulerAngles.z);
        Frames(3);
        Assert.True(rotate.transform.eulerAngles.z > 0f);

        // Reset leaves the angle where it was when called; nothing moves afterwards.
        rotate.Reset();
        float stopped = rotate.transform.eulerAngles.z;
        Frames(10);
        Assert.Equal(stopped, rotate.transform.eulerAngles.z);
    }

    [Fact]
    public void RotateSine_swings_around_the_enable_angles_and_restores_them_when_disabled()
    {
        RotateSine rotate = Make<RotateSine>();
        rotate.transform.eulerAngles = new Vector3(0, 0, 10);
        rotate.rotateAmmount = new Vector3(0, 0, 30);
        // With frequency pi the expected angles follow 10 + 30 sin(pi t): 40 at 0.5 s, and -20 at
        // 1.5 s, which eulerAngles reports as 340.
        rotate.frekvency = (float)System.Math.PI;
        Play();
        Frames(5);
        Near(40f, rotate.transform.eulerAngles.z);
        Frames(10);
        Near(340f, rotate.transform.eulerAngles.z);
        rotate.enabled = false;
        Near(10f, rotate.transform.eulerAngles.z);
    }

    [Fact]
    public void ScaleInOut_scales_after_the_delay_and_back_and_the_Reset_event_restores_the_scale()
    {
        ScaleInOut scaler = Make<ScaleInOut>();
        scaler.resetOnEvent = scaler.scaleBackAfterTime = true;
        scaler.delay = scaler.waitTime = 0.2f;
        scaler.scaleTo = new Vector3(2, 2, 2);
        scaler.returnScale = new Vector3(0.5f, 0.5f, 0.5f);
        scaler.fadeTime = scaler.returnTime = 0.5f;
        Play();
        Frames(1);
        scaler.StartScaling();
        Frames(1);
        // Still inside the 0.2 s delay.
        Assert.Equal(Vector3.one, scaler.transform.localScale);
        Frames(5);
        // After the delay and the 0.5 s scale it is at scaleTo.
        Assert.Equal(new Vector3(2, 2, 2), scaler.transform.localScale);
        Frames(8);
        // With scaleBackAfterTime, after waitTime and returnTime it ends at returnScale, not at
        // the starting scale.
        Assert.Equal(new Vector3(0.5f, 0.5f, 0.5f), scaler.transform.localScale);

        scaler.StartScaling();
        Frames(4);
        // resetOnEvent makes the Reset event cut the run short and restore the scale of one.
        Fire(EventTypes.Reset);
        Frames(5);
        Assert.Equal(Vector3.one, scaler.transform.localScale);

        // The last Reset, fired after the object is destroyed, passes only if the destroyed
        // component's event handling does not throw.
        Object.Destroy(scaler.gameObject);
        Frames(1);
        Fire(EventTypes.Reset);
    }

    [Fact]
    public void ScaleSin_swings_the_scale_between_startingScale_and_endScale()
    {
        ScaleSin scaler = Make<ScaleSin>();
        scaler.startingScale = Vector3.one;
        scaler.endScale = new Vector3(3, 3, 3);
        // Expected scales follow 2 + sin(pi t), the midpoint of the two scales plus a swing of 1:
        // 3 at 0.5 s and 1 at 1.5 s.
        scaler.frekvency = (float)System.Math.PI;
        Play();
        Frames(5);
        Near(new Vector3(3, 3, 3), scaler.transform.localScale);
        Frames(10);
        Near(Vector3.one, scaler.transform.localScale);
    }

    [Fact]
    public void Shake_jiggles_around_where_the_object_is_and_stops_after_shakeLength()
    {
        Shake shake = Make<Shake>();
        shake.transform.position = new Vector3(5, 0, 0);
        shake.shakeLength = 0.5f;
        shake.shakeAmmount = 1f;
        Play();
        Frames(1);
        shake.StartShake();
        List<Vector3> positions = new List<Vector3>();
        for (int i = 0; i < 5; i++)
        {
            Frames(1);
            positions.Add(shake.transform.position);
            // The allowed distance shrinks by 0.2 a frame, from 1 toward 0 over the 0.5 s shake;
            // 0.001 covers float rounding.
            Assert.True((shake.transform.position - new Vector3(5, 0, 0)).magnitude <= 1f - 0.2f * i + 0.001f);
        }
        // Five different positions: the offset changes every frame.
        Assert.Equal(5, new HashSet<Vector3>(positions).Count);
        Frames(2);
        Vector3 end = shake.transform.position;
        Near(new Vector3(5, 0, 0), end, 0.05f);
        Frames(5);
        // Once done, the position no longer changes.
        Assert.Equal(end, shake.transform.position);
    }

    [Fact]
    public void SpriteFade_fades_to_the_colour_and_back_and_the_Reset_event_restores_it()
    {
        SpriteRenderer sprite = Make<SpriteRenderer>();
        SpriteFade fade = sprite.gameObject.AddComponent<SpriteFade>();
        fade.resetOnEvent = fade.fadeBackAfterTime = true;
        fade.fadeToColor = new Color32(255, 0, 0, 255);
        fade.returnColor = new Color32(0, 0, 255, 255);
        fade.fadeTime = fade.returnTime = 0.5f;
        fade.waitTime = 0.2f;
        Play();
        Frames(1);
        fade.StartFade();
        Frames(5);
        // fadeTime 0.5 takes it fully red in five frames; waitTime and returnTime then bring it to
        // returnColor, blue.
        Near(new Color(1, 0, 0), sprite.color);
        Frames(8);
        Near(new Color(0, 0, 1), sprite.color);

        fade.StartFade();
        Frames(2);
        // The Reset event, with resetOnEvent set, brings back the renderer's starting white.
        Fire(EventTypes.Reset);
        Frames(5);
        Near(Color.white, sprite.color);
    }

    [Fact]
    public void SpriteSwapper_shows_each_pooled_sprite_once_then_named_ones_and_Reset_shows_the_default()
    {
        SpriteSwapper swapper = Make<SpriteSwapper>();
        swapper.targetA = Child<SpriteRenderer>(swapper);
        swapper.targetB = Child<SpriteRenderer>(swapper);
        swapper.defaultSprite = NewSprite("default");
        swapper.additionalSprites.AddRange(new[] { NewSprite("a"), NewSprite("b"), NewSprite("c") });
        swapper.fadeTime = 0.2f;
        Play();
        Frames(1);
        Assert.Equal("default", swapper.targetA.sprite.name);

        HashSet<string> shown = new HashSet<string>();
        for (int i = 0; i < 3; i++)
        {
            swapper.SwapSprite();
            Frames(3);
            // Three swaps show a, b and c once each, in any order.
            shown.Add(Shown(swapper).name);
        }
        Assert.Equal(new HashSet<string> { "a", "b", "c" }, shown);

        swapper.SwapSprite("b");
        Frames(3);
        Assert.Equal("b", Shown(swapper).name);
        swapper.SwapSprite("missing");
        // An unknown name only logs this message.
        Assert.Contains("No sprite found with name: missing", Log);

        swapper.Reset(true);
        Assert.Equal("default", Shown(swapper).name);

        swapper.additionalSprites.Clear();
        // With the pool empty, a swap keeps the default sprite.
        swapper.Reset(true);
        swapper.SwapSprite();
        Assert.Equal("default", Shown(swapper).name);
    }

    /// <summary>
    /// Whichever renderer is fully opaque is the one showing.
    /// </summary>
    static Sprite Shown(SpriteSwapper swapper) => swapper.targetA.color.a == 1f ? swapper.targetA.sprite : swapper.targetB.sprite;
}
