using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine and the scripts' statics are shared: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Runs the example's scenes on the stand-in engine in game time, with the save folder in a temporary one.</summary>
public abstract class GameTest : IDisposable
{
    protected readonly string dataPath = Directory.CreateTempSubdirectory().FullName;
    private readonly StringWriter log = new StringWriter();

    static GameTest()
    {
        Scenes.Register();
    }

    protected GameTest()
    {
        EngineHost.SetPersistentDataPath(dataPath);
        Console.SetOut(log);
    }

    protected string Log => log.ToString();

    protected static void Press(string key)
    {
        EngineHost.Hold(key, 0.1f);
        EngineHost.Run(0.2);
    }

    public void Dispose()
    {
        Directory.Delete(dataPath, true);
    }
}
