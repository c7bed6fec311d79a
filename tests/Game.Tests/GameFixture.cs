using System;
using System.IO;
using UnityEngine;
using Xunit;
using ZalvaNo;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The game's core as Program starts it, once for the test run: one engine, one Loader on a save folder.
/// </summary>
public static class GameFixture
{
    public static readonly string SaveDir;

    static GameFixture()
    {
        SaveDir = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(SaveDir);
        Application.persistentDataPath = SaveDir;
        Engine.Instance.Init();
        Loader.Instance.Init(SaveDir);
    }

    public static void Init() { }

    static bool sceneMade;

    /// <summary>The first scene as the start makes it (Program.CreateScene), once for the test run.</summary>
    public static void Scene()
    {
        if (!sceneMade)
        {
            sceneMade = true;
            Program.CreateScene();
            Frames(2);
        }
    }

    /// <summary>Runs frames of <paramref name="dt"/> seconds.</summary>
    public static void Frames(int count, float dt = 0.05f)
    {
        Init();
        for (int i = 0; i < count; i++) FrameLoop.Step(dt);
    }

    /// <summary>Runs frames until <paramref name="done"/> holds, for at most <paramref name="seconds"/> of real time.</summary>
    public static bool FramesUntil(Func<bool> done, double seconds = 10)
    {
        Init();
        DateTime end = DateTime.UtcNow.AddSeconds(seconds);
        while (!done())
        {
            if (DateTime.UtcNow > end) return false;
            FrameLoop.Step(0.02f);
            System.Threading.Thread.Sleep(2);
        }
        return true;
    }
}
