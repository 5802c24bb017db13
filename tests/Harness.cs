using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine stand-in is one static world: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts on a fresh engine with its own data folder, and with the scripts' statics that
/// outlive a scene set back as a new launch of the app has them.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly string dataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid());

    protected GameTest()
    {
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", dataPath);
        PlayerLoop.Reset();
        PlayerLoop.sceneBuilder = Scenes.Build;
        Relaunch();
    }

    public void Dispose()
    {
        PlayerLoop.Reset();
        Directory.Delete(dataPath, true);
    }

    /// <summary>What the action prints.</summary>
    protected static string Printed(Action action)
    {
        TextWriter output = Console.Out;
        var printed = new StringWriter();
        Console.SetOut(printed);
        try { action(); }
        finally { Console.SetOut(output); }
        return printed.ToString();
    }

    /// <summary>What a new process starts with; the saved data stays.</summary>
    protected static void Relaunch()
    {
        LevelManager.isPause = false;
        LevelPortal.isShooting = false;
        LevelPortal.iscallEnd = false;
        GameManager.checkFailCondition = false;
        LoadLevel.isDemo = false;
        LoadLevel.isLevelMaker = false;
        mainManager.isnextLevel = false;
        DefinedDemo2.isReached = false;
        BallPickUp.isBallPickUp = false;
        typeof(mainManager).GetField("isLaunched", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
    }

    /// <summary>Loads a scene with the "Mode" and "Current" prefs set, and lets it start.</summary>
    protected static void Load(string scene, int mode, int level = 0)
    {
        PlayerPrefs.SetInt("Mode", mode);
        PlayerPrefs.SetInt("Current", level);
        PlayerLoop.LoadScene(scene);
        Wait(0.5f);
    }

    protected static void Wait(float seconds) => PlayerLoop.Run(seconds);

    protected static GameObject Named(string name) => Scenes.Named(name);

    protected static T Find<T>() => Scenes.Find<T>();

    /// <summary>Drags a UI item of the palette to a point and lets it go, as Drag's events do.</summary>
    protected static void DropItem(GameObject item, Vector3 at)
    {
        Drag.instance.moving(item);
        PlayerLoop.Move(at.x, at.y);
        Wait(0.1f);
        Drag.instance.stopped();
        PlayerLoop.Frame();
    }

    /// <summary>Touches below the ball and swipes towards the target, then lets go.</summary>
    protected static void Swipe(Vector3 target)
    {
        Vector3 ball = GameManager.Singlton.Ball.position;
        PlayerLoop.Press(ball.x, ball.y - 1);
        PlayerLoop.Move(target.x, target.y - 1);
        PlayerLoop.Release();
    }

    /// <summary>Swipes at an angle: 0 is straight up, positive to the left.</summary>
    protected static void SwipeAngle(float degrees)
    {
        Vector3 ball = GameManager.Singlton.Ball.position;
        float radians = degrees * Mathf.Deg2Rad;
        Swipe(new Vector3(ball.x - 3 * Mathf.Sin(radians), ball.y + 3 * Mathf.Cos(radians), 0));
    }
}
