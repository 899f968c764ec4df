/*
 * Checks the ad button and achievement posting against a PlatformManager set up by Manager, with
 * the ad engine's ready placements and view result set by each test. Manager fills the data first
 * and activates the object afterwards, so the manager wakes with its data already in place.
 */
using System.Linq;
using PlatformIntegration;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class PlatformTests : SceneTest
{
    /// <summary>A PlatformManager holding its data, made on an inactive object so that it wakes once set up.</summary>
    static PlatformData Manager(bool ads, bool social)
    {
        PlatformData data = ScriptableObject.CreateInstance<PlatformData>();
        data.enableAds = ads;
        data.enableSocial = social;
        data.rewardVideoId = "rewardedVideo";
        // Targets 1 and 3 let a value of 2 reach only the first.
        data.achievements = new[] { Achievement("one", 1), Achievement("three", 3) };
        GameObject go = new GameObject("Platform");
        // Inactive so the manager's Awake waits until platformData is assigned; Unity runs Awake
        // when the object becomes active.
        go.SetActive(false);
        go.AddComponent<PlatformManager>().platformData = data;
        go.SetActive(true);
        return data;
    }

    static PlatformAchievements Achievement(string id, int target)
    {
        PlatformAchievements achievement = ScriptableObject.CreateInstance<PlatformAchievements>();
        achievement.type = AchievementType.CharacterUnlock;
        achievement.identifier = id;
        achievement.targetValue = target;
        return achievement;
    }

    [Fact]
    public void Ad_button_shows_while_a_reward_video_is_ready_and_a_finished_view_invokes_its_events()
    {
        Play();
        Manager(ads: true, social: false);
        Platform_AdButton button = Make<Platform_AdButton>();
        button.buttonCanvas = new GameObject("Canvas");
        int completed = 0;
        button.completedEvents.AddListener(() => completed++);
        Frames(1);
        // No reward placement is ready yet, so the canvas stays hidden.
        Assert.False(button.buttonCanvas.activeSelf);

        Engine.readyAdPlacements.Add("rewardedVideo");
        // Once rewardedVideo is ready, the button shows within a frame.
        Frames(1);
        Assert.True(button.buttonCanvas.activeSelf);
        button.DisplayAd();
        // A finished view invokes completedEvents; a skipped one does not.
        Assert.Equal(1, completed);
        Engine.adResult = ShowResult.Skipped;
        button.DisplayAd();
        Assert.Equal(1, completed);
    }

    [Fact]
    public void With_ads_disabled_or_no_PlatformManager_the_ad_button_stays_hidden_and_shows_nothing()
    {
        // The placement is ready from the start, so only the missing manager, and then the
        // disabled ads, keep the button hidden.
        Engine.readyAdPlacements.Add("rewardedVideo");
        Play();
        Platform_AdButton button = Make<Platform_AdButton>();
        button.buttonCanvas = new GameObject("Canvas");
        int completed = 0;
        button.completedEvents.AddListener(() => completed++);
        Frames(1);
        button.DisplayAd();
        Assert.False(button.buttonCanvas.activeSelf);

        Manager(ads: false, social: false);
        Frames(1);
        button.DisplayAd();
        Assert.False(button.buttonCanvas.activeSelf);
        Assert.Equal(0, completed);
    }

    [Fact]
    public void PostAchievement_reports_the_achievements_whose_target_the_value_reaches_once_signed_in()
    {
        Play();
        Manager(ads: false, social: true);
        // With social enabled, the local user is signed in as the manager starts.
        Assert.True(Social.localUser.authenticated);
        PlatformManager.PostAchievement(AchievementType.CharacterUnlock, 2);
        // Value 2 reaches target 1 but not 3.
        Assert.Equal(new[] { "one" }, Reported());
    }

    [Fact]
    public void With_social_disabled_nothing_is_reported()
    {
        Play();
        Manager(ads: false, social: false);
        PlatformManager.PostAchievement(AchievementType.CharacterUnlock, 5);
        // With social disabled no sign-in happens, so even value 5, which reaches both targets,
        // reports nothing.
        Assert.False(Social.localUser.authenticated);
        Assert.Empty(Reported());
    }
}
