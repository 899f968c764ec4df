/*
 * Base class that gives each test a fresh scene in a shared engine, plus small helpers to build
 * objects, step time and compare values. The constructor unloads any previous scene, clears
 * PlayerPrefs, turns BackButton logic back on and captures console output. Dispose unloads the
 * scene again and restores the console. Because this state is static, the assembly attribute makes
 * its tests run one at a time.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test plays a scene of its own, made in code as the scene file would hold it.</summary>
public abstract class SceneTest : IDisposable
{
    /// <summary>
    /// Fixed frame step in seconds for Frames and the Engine.Drag calls, so ten frames are one
    /// second of game time.
    /// </summary>
    protected const float Dt = 0.1f;
    /// <summary>
    /// The console writer is kept so that Dispose can put it back after output has been redirected
    /// into log.
    /// </summary>
    readonly TextWriter console = Console.Out;
    readonly StringWriter log = new StringWriter();

    protected SceneTest()
    {
        Engine.UnloadScene();
        PlayerPrefs.DeleteAll();
        // Reset here because UITests turns this static flag off, and a later test would otherwise
        // inherit that.
        BackButton.logicEnabled = true;
        Console.SetOut(log);
    }

    public void Dispose()
    {
        Engine.UnloadScene();
        Console.SetOut(console);
    }

    /// <summary>What the scene printed through Debug.</summary>
    protected string Log => log.ToString();

    /// <summary>
    /// Names the new object after the component type when no name is given.
    /// </summary>
    protected static T Make<T>(string name = null) where T : Component => new GameObject(name ?? typeof(T).Name).AddComponent<T>();

    protected static T Child<T>(Component parent, string name = null) where T : Component
    {
        T child = Make<T>(name);
        child.transform.SetParent(parent.transform);
        return child;
    }

    protected static void Play() => Engine.StartPlay();
    protected static void Frames(int count) => Engine.RunFrames(count, Dt);
    protected static void Fire(EventManager.EventTypes type) => EventManager.TriggerEvent(type);

    protected static Sprite NewSprite(string name)
    {
        Sprite sprite = Sprite.Create(new Texture2D(4, 4), new Rect(0, 0, 4, 4), Vector2.zero);
        sprite.name = name;
        return sprite;
    }

    /// <summary>The achievements the social service holds as completed.</summary>
    protected static string[] Reported()
    {
        // Stays null unless LoadAchievements calls back before returning. Only achievements at 100
        // percent are kept.
        string[] ids = null;
        Social.LoadAchievements(all => ids = all.Where(a => a.percentCompleted == 100).Select(a => a.id).ToArray());
        return ids;
    }

    protected static void Near(float expected, float actual, float tolerance = 0.01f) =>
        Assert.True(Math.Abs(expected - actual) <= tolerance, $"expected {expected}, got {actual}");

    protected static void Near(Vector3 expected, Vector3 actual, float tolerance = 0.01f) =>
        Assert.True((expected - actual).magnitude <= tolerance, $"expected {expected}, got {actual}");

    /// <summary>
    /// Passes on exact equality, or when the rgb distance plus the alpha difference is below 0.01.
    /// </summary>
    protected static void Near(Color expected, Color actual) =>
        Assert.True(expected == actual || (new Vector3(expected.r, expected.g, expected.b) - new Vector3(actual.r, actual.g, actual.b)).magnitude + Math.Abs(expected.a - actual.a) < 0.01f, $"expected {expected}, got {actual}");
}
