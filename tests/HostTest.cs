using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test gets a fresh data folder, a fixed seed and a scene built by the host's own builder.
/// </summary>
public abstract class HostTest : IDisposable
{
    protected readonly string dataPath = Path.Combine(Path.GetTempPath(), "puzzle-test-" + Guid.NewGuid().ToString("N"));

    protected HostTest()
    {
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", dataPath);
        UnityEngine.Random.InitState(1);
    }

    protected mapArray3D Map { get { return Host.Find<mapArray3D>(); } }

    /// <summary>Loads level and runs the first frame, as the start does.</summary>
    protected void Load(int level = 2)
    {
        Host.Load(level);
        Engine.Frame();
    }

    protected void Run(params string[] commands)
    {
        foreach (string command in commands) Host.Run(command);
    }

    /// <summary>Drags hand piece index (0 or 1 of a pair) so that it is released over cell (i, j).</summary>
    protected void Drag(int index, int i, int j)
    {
        // A held piece sits two cells left of and two cells above the pointer.
        Run(PressOn(index), $"move {i} {j - 4}", "release");
    }

    /// <summary>Taps hand piece index without moving it, as to turn a pair, and waits for the turn.</summary>
    protected void Tap(int index)
    {
        Run(PressOn(index), "release", "wait 0.5");
    }

    string PressOn(int index)
    {
        Vector3 piece = Map.thisCube[index].transform.position;
        return FormattableString.Invariant($"press {piece.x} {piece.z}");
    }

    /// <summary>What action prints to the console.</summary>
    protected static string Printed(Action action)
    {
        TextWriter stdout = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(stdout);
        }
        return output.ToString();
    }

    /// <summary>Writes a saved game through saveXML: one step with these ranks (index [i, j]) and hand ranks.</summary>
    protected void SaveGame(int[,] ranks, params int[] hand)
    {
        node3D[,] step = new node3D[5, 5];
        for (int i = 0; i < 5; i++)
            for (int j = 0; j < 5; j++)
                step[i, j] = new node3D(new Vector2(i - 2, j - 2), new Vector2(i, j), ranks[i, j], null);
        saveXML save = new saveXML();
        save.Save(new List<node3D[,]> { step });
        save.SaveCoub(new List<List<int>> { new List<int>(Array.ConvertAll(hand, r => r - 1)) });
    }

    /// <summary>A full board with no two joined cells of one rank, but for the free cells given as (i, j) pairs.</summary>
    protected static int[,] FullBoard(params (int i, int j)[] free)
    {
        int[,] ranks = new int[5, 5];
        for (int i = 0; i < 5; i++)
            for (int j = 0; j < 5; j++)
                ranks[i, j] = (i + 2 * j) % 5 + 1;
        foreach (var (i, j) in free) ranks[i, j] = 0;
        return ranks;
    }

    /// <summary>Resumes a saved game with these cells (i, j, rank) and hand ranks.</summary>
    protected void Start(int[] hand, params (int i, int j, int rang)[] cells)
    {
        int[,] ranks = new int[5, 5];
        foreach (var (i, j, rang) in cells) ranks[i, j] = rang;
        Start(ranks, hand);
    }

    /// <summary>Resumes a saved game with these ranks (index [i, j]) and hand ranks.</summary>
    protected void Start(int[,] ranks, params int[] hand)
    {
        SaveGame(ranks, hand);
        Load();
        Resume();
    }

    /// <summary>Answers the continue prompt of a resumed game.</summary>
    protected void Resume()
    {
        Run("click menu3D staatgame reycastCamera3D", "click menu3D closeMenu Continuegame");
    }

    public void Dispose()
    {
        Engine.Reset();
        GoogleMobileAds.Api.RewardBasedVideoAd.Instance.watchedToEnd = true;
        Directory.Delete(dataPath, true);
    }
}
