using System;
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

    public void Dispose()
    {
        Engine.Reset();
        Directory.Delete(dataPath, true);
    }
}
