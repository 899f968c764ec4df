/*
 * Exercises one UI component per test: back-button handling, a drag panel, fades driven by
 * position and by time, a loading bar, pulse effects, an overlay, panel events and the value texts
 * of UIManager. Each test builds the component in code and plays. It then feeds key releases,
 * drags, enables or direct calls and checks colours, scales, positions and active flags after a
 * given number of 0.1 s frames.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class UITests : SceneTest
{
    /// <summary>
    /// Releases Escape and runs a frame so the key release is seen in an update.
    /// </summary>
    static void Escape()
    {
        Engine.ReleaseKey(KeyCode.Escape);
        Frames(1);
    }

    [Fact]
    public void BackButton_Escape_clicks_the_button_or_quits_only_while_exactly_one_is_enabled_and_logic_is_on()
    {
        BackButton first = Make<BackButton>(), second = Make<BackButton>();
        first.assignedButton = Make<Button>();
        int clicks = 0;
        first.assignedButton.onClick.AddListener(() => clicks++);
        Play();
        // With two back buttons enabled, Escape does nothing.
        Escape();
        Assert.Equal(0, clicks);

        // With exactly one enabled and a button assigned to it, Escape clicks that button. Turning
        // off the static logicEnabled flag stops further clicks.
        second.enabled = false;
        Escape();
        Frames(1);
        Assert.Equal(1, clicks);
        BackButton.logicEnabled = false;
        Escape();
        Assert.Equal(1, clicks);

        BackButton.logicEnabled = true;
        // Only the second back button is enabled, and it has no assigned button, so Escape is
        // expected to end play.
        first.enabled = false;
        second.enabled = true;
        Escape();
        Assert.False(Application.isPlaying);
    }

    [Fact]
    public void DragPanel_drags_sideways_within_its_limits_and_settles_by_changePosition_on_release()
    {
        DragPanel drag = Make<DragPanel>("Handle");
        drag.target = new GameObject("Panel").transform;
        drag.endPosition = -500f;
        drag.changePosition = -250f;
        drag.movementStep = 2000f;
        Play();
        Frames(1);
        // The drag ends at (-300, 50), but only x reaches the panel. On release, -300 is past
        // changePosition -250, so within one frame the panel settles at endPosition -500.
        Engine.Drag(drag.gameObject, Dt, Vector2.zero, new Vector2(-100, 30), new Vector2(-300, 50));
        Assert.Equal(new Vector3(-300, 0, 0), drag.target.localPosition);
        Frames(1);
        Assert.Equal(-500f, drag.target.localPosition.x);

        // Dragging further left stays at -500. Dragging right by 300 gives -200, which is not past
        // -250, so release returns it to 0. A rightward drag from 0 is held at 0.
        Engine.Drag(drag.gameObject, Dt, Vector2.zero, new Vector2(-900, 0));
        Assert.Equal(-500f, drag.target.localPosition.x);
        Engine.Drag(drag.gameObject, Dt, Vector2.zero, new Vector2(300, 0));
        Assert.Equal(-200f, drag.target.localPosition.x);
        Frames(1);
        Assert.Equal(0f, drag.target.localPosition.x);
        Engine.Drag(drag.gameObject, Dt, Vector2.zero, new Vector2(100, 0));
        Assert.Equal(0f, drag.target.localPosition.x);
    }

    [Fact]
    public void FadeByPosition_alpha_follows_the_x_and_the_group_takes_input_above_three_quarters()
    {
        FadeByPosition fade = Make<FadeByPosition>();
        fade.positionTarget = new GameObject("Panel").transform;
        fade.fadeTarget = Make<CanvasGroup>();
        fade.hiddenPosition = 400f;
        fade.number = 1f;
        Play();
        // At x 40 with hiddenPosition 400, the alpha is 1 - 40/400 = 0.9 and the group stays
        // interactable. At x 200 it is 0.5, below three quarters, and the group stops taking
        // input.
        fade.positionTarget.localPosition = new Vector3(40, 0, 0);
        Frames(1);
        Near(0.9f, fade.fadeTarget.alpha);
        Assert.True(fade.fadeTarget.interactable);
        fade.positionTarget.localPosition = new Vector3(200, 0, 0);
        Frames(1);
        Near(0.5f, fade.fadeTarget.alpha);
        Assert.False(fade.fadeTarget.interactable);
    }

    [Fact]
    public void FadeOutUI_fades_after_the_delay_on_enable_and_on_FadeItem_and_restores_its_first_colour()
    {
        Image image = Make<Image>();
        image.gameObject.SetActive(false);
        FadeOutUI fade = image.gameObject.AddComponent<FadeOutUI>();
        fade.target = image;
        fade.fadeColor = new Color(1, 1, 1, 0);
        fade.delay = 0.2f;
        fade.fadeTime = 0.5f;
        // With both flags on, enabling starts a fade after the 0.2 delay and restores the first
        // colour on each enable.
        fade.fadeAfterEnable = fade.resetAtEnable = true;
        Play();
        image.gameObject.SetActive(true);
        Frames(1);
        // One frame in is still inside the delay, and by 0.7 s the alpha is near 0.
        Assert.Equal(1f, image.color.a);
        Frames(6);
        Near(0f, image.color.a);

        image.gameObject.SetActive(false);
        image.gameObject.SetActive(true);
        Assert.Equal(1f, image.color.a);
        // With fadeAfterEnable off, enabling only restores the colour. Nothing fades over 0.8 s
        // until FadeItem starts the fade.
        fade.fadeAfterEnable = false;
        image.gameObject.SetActive(false);
        image.gameObject.SetActive(true);
        Frames(8);
        Assert.Equal(1f, image.color.a);
        fade.FadeItem();
        Frames(8);
        Near(0f, image.color.a);
    }

    [Fact]
    public void LoadingBar_fills_from_empty_to_full_over_time_again_at_each_enable()
    {
        LoadingBar bar = Make<Scrollbar>().gameObject.AddComponent<LoadingBar>();
        bar.time = 1f;
        Play();
        // With time 1, the bar is half full after 0.5 s and full, not beyond, after 1.1 s.
        // Re-enabling restarts the fill, which reads 0.1 straight after enable.
        Frames(5);
        Near(0.5f, bar.GetComponent<Scrollbar>().size);
        Frames(6);
        Assert.Equal(1f, bar.GetComponent<Scrollbar>().size);
        bar.enabled = false;
        bar.enabled = true;
        Near(0.1f, bar.GetComponent<Scrollbar>().size);
    }

    [Fact]
    public void PulsateOnceUI_pulses_to_the_scale_and_colour_and_back_then_disables_itself()
    {
        Image image = Make<Image>();
        PulsateOnceUI pulse = image.gameObject.AddComponent<PulsateOnceUI>();
        pulse.time = 1f;
        pulse.pulsatedScale = new Vector3(2, 2, 2);
        pulse.pulsatedColor = new Color(1, 0, 0);
        Play();
        // Over time 1, the peak of scale 2 and red is reached at 0.5 s. The start values are back
        // by 1.1 s, and the component has disabled itself.
        Frames(5);
        Near(new Vector3(2, 2, 2), image.transform.localScale);
        Near(new Color(1, 0, 0), image.color);
        Frames(6);
        Near(Vector3.one, image.transform.localScale);
        Near(Color.white, image.color);
        Assert.False(pulse.enabled);
    }

    /// <summary>
    /// Builds an inactive pulse on an Image with rate pi, then starts play before activating it so
    /// tests can set more fields first.
    /// </summary>
    static PulsateUI Pulsing()
    {
        GameObject go = new GameObject("Pulse");
        go.AddComponent<RectTransform>();
        go.AddComponent<Image>();
        go.SetActive(false);
        PulsateUI pulse = go.AddComponent<PulsateUI>();
        pulse.rate = (float)System.Math.PI;
        pulse.startingScale = new Vector2(1, 1);
        pulse.endScale = new Vector2(2, 2);
        pulse.startingColor = Color.white;
        pulse.endColor = new Color(0, 0, 0, 1);
        Play();
        return pulse;
    }

    [Fact]
    public void PulsateUI_pulses_with_a_sine_and_Pop_tweens_out_and_deactivates()
    {
        PulsateUI pulse = Pulsing();
        pulse.popScale = new Vector2(3, 3);
        pulse.poppedColor = new Color(1, 0, 0);
        pulse.popTime = 0.5f;
        pulse.gameObject.SetActive(true);
        Frames(5);
        // At 0.5 s the pulse is at its end values, scale 2 and black. The scales are set from
        // Vector2 values, so z is 0.
        Near(new Vector3(2, 2, 0), pulse.transform.localScale);
        Near(new Color(0, 0, 0), pulse.GetComponent<Image>().color);

        // Pop tweens toward popScale 3 and the popped red over popTime 0.5. After 0.6 s the object
        // is inactive and its scale is back at the starting 1.
        pulse.Pop();
        Frames(3);
        Near(new Vector3(2.8f, 2.8f, 0), pulse.transform.localScale);
        Near(new Color(1, 0.2f, 0.2f), pulse.GetComponent<Image>().color);
        Frames(3);
        Assert.False(pulse.gameObject.activeSelf);
        Near(new Vector3(1, 1, 0), pulse.transform.localScale);
    }

    [Fact]
    public void PulsateUI_grows_in_before_pulsing_and_disableAfter_deactivates_it_after_time()
    {
        PulsateUI pulse = Pulsing();
        // With the grow-in over animationTime 1, the scale is half the starting scale at 0.5 s.
        // disableAfter with time 1.5 keeps it active at 1 s and deactivates it by 1.6 s.
        pulse.showEnableAnimation = pulse.disableAfter = true;
        pulse.animationTime = 1f;
        pulse.time = 1.5f;
        pulse.gameObject.SetActive(true);
        Frames(5);
        Near(new Vector3(0.5f, 0.5f, 0), pulse.transform.localScale);
        Frames(5);
        Assert.True(pulse.gameObject.activeSelf);
        Frames(6);
        Assert.False(pulse.gameObject.activeSelf);
    }

    [Fact]
    public void UIOverlay_fades_a_black_or_white_image_in_and_out_and_hides_it_after_fading_out()
    {
        UIOverlay overlay = Make<UIOverlay>();
        overlay.overlay = Make<Image>();
        overlay.overlay.enabled = false;
        Play();
        // Fading in enables the image at once and reaches opaque black in 0.5 s.
        overlay.FadeInOverlay(UIOverlay.OverlayColor.Black, 0.5f);
        Assert.True(overlay.overlay.enabled);
        Frames(5);
        Near(Color.black, overlay.overlay.color);

        // Fading out turns the colour white, and two frames in the alpha is 0.4. The image stays
        // enabled until the fade ends and is disabled once the alpha reaches 0.
        overlay.FadeOutOverlay(UIOverlay.OverlayColor.White, 0.5f);
        Frames(2);
        Near(new Color(1, 1, 1, 0.4f), overlay.overlay.color);
        Assert.True(overlay.overlay.enabled);
        Frames(3);
        Assert.Equal(0f, overlay.overlay.color.a);
        Assert.False(overlay.overlay.enabled);
    }

    [Fact]
    public void UIPanelEvent_invokes_its_enable_and_disable_events()
    {
        UIPanelEvent panel = Make<UIPanelEvent>();
        string fired = "";
        panel.enableEvents.AddListener(() => fired += "enable ");
        panel.disableEvents.AddListener(() => fired += "disable");
        panel.TriggerEnableEvents();
        panel.TriggerDisableEvents();
        // The listeners append in call order, so the string checks that each trigger calls only
        // its own events.
        Assert.Equal("enable disable", fired);
    }

    [Fact]
    public void UIManager_writes_coins_score_and_high_score_into_every_text_with_prefix_and_suffix()
    {
        UIManager manager = Make<UIManager>();
        UIValue.ValueTypes[] types = { UIValue.ValueTypes.Currency, UIValue.ValueTypes.Score, UIValue.ValueTypes.HighScore };
        foreach (UIValue.ValueTypes type in types)
        {
            UIValue value = new UIValue { valueType = type, prefix = "[", suffix = "]" };
            value.valueTexts = new System.Collections.Generic.List<Text> { Make<Text>(), Make<Text>() };
            manager.values.Add(value);
        }
        SaveManager.Coins = 7;
        SaveManager.Score = 12;
        SaveManager.HighScore = 40;
        manager.UpdateValues();
        // Each type gets two texts. Every text shows the prefix, the value and the suffix, in the
        // order the types were added.
        Assert.Equal(new[] { "[7]", "[7]", "[12]", "[12]", "[40]", "[40]" },
            manager.values.ConvertAll(v => v.valueTexts.ConvertAll(t => t.text)).SelectMany(t => t));
    }
}
