using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The engine and the scripts' statics are shared: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Runs the example's scenes on the stand-in engine in game time, with the save folder in a temporary one.</summary>
public abstract class GameTest : IDisposable
{
    protected readonly string dataPath = Directory.CreateTempSubdirectory().FullName;
    /// <summary>The exception lines (type: message) that the test expects; any other in the log fails it.</summary>
    private readonly List<string> expectedExceptions = new List<string>();
    private readonly StringWriter log = new StringWriter();

    static GameTest()
    {
        Scenes.Register();
    }

    /// <summary>Each test starts as a new run of the game would: the scripts' static numbers at 0.</summary>
    protected GameTest()
    {
        EngineHost.SetPersistentDataPath(dataPath);
        Console.SetOut(log);
        foreach (FieldInfo field in typeof(PlayerScript).Assembly.GetTypes().SelectMany(type => type.GetFields(BindingFlags.Static | BindingFlags.Public)).Where(field => field.FieldType == typeof(float)))
        {
            field.SetValue(null, 0f);
        }
    }

    protected string Log => log.ToString();

    protected string SaveFile => Path.Combine(dataPath, "X-TaliliRinkdess.sav");

    /// <summary>The scene loaded last, as the log tells it.</summary>
    protected string Scene => Regex.Matches(Log, @"scene (\w+) loaded").Last().Groups[1].Value;

    protected static T Find<T>() where T : MonoBehaviour
    {
        return EngineHost.Find<T>();
    }

    protected static void Run(double seconds)
    {
        EngineHost.Run(seconds);
    }

    protected static void Press(string key)
    {
        EngineHost.Hold(key, 0.1f);
        EngineHost.Run(0.2);
    }

    /// <summary>How many times the log holds the exception line, which the test then expects.</summary>
    protected int Exceptions(string line)
    {
        expectedExceptions.Add(line);
        return ExceptionLines().Count(printed => printed == line);
    }

    // The stand-in prints a script's exception and plays on, so a test fails on one that it does not expect.
    private string[] ExceptionLines()
    {
        return Regex.Matches(Log, @"^\[[\d.]+\] (\w*Exception: .*?)\r?$", RegexOptions.Multiline).Select(match => match.Groups[1].Value).ToArray();
    }

    public void Dispose()
    {
        Directory.Delete(dataPath, true);
        Assert.Empty(ExceptionLines().Except(expectedExceptions));
    }
}
