using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Threading;
using UnityEngine;

// The start: plays the engine's part. It builds the scene table, loads the first scene (Advisory unless named) and
// runs frames in real time until Application.Quit or the end of its input, then one more second. Each input line is
// key names separated by spaces, each held for 0.1 s, or "click Script.Method", which calls that public method of the
// live script as a UI button would; one step starts every 0.2 s.
Scenes.Register();
EngineHost.Load(args.Length > 0 ? args[0] : "Advisory");

BlockingCollection<string> lines = new BlockingCollection<string>();
new Thread(() =>
{
    string line;
    while ((line = Console.ReadLine()) != null)
    {
        lines.Add(line);
    }
    lines.CompleteAdding();
}) { IsBackground = true }.Start();

Queue<string> steps = new Queue<string>();
double nextStep = 0;
double end = double.MaxValue;
Stopwatch clock = Stopwatch.StartNew();
while (!EngineHost.QuitRequested && EngineHost.Time < end)
{
    while (lines.TryTake(out string line))
    {
        if (line.StartsWith("click "))
        {
            steps.Enqueue(line.Trim());
            continue;
        }
        foreach (string key in line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
        {
            steps.Enqueue(key);
        }
    }
    if (steps.Count > 0 && EngineHost.Time >= nextStep)
    {
        string step = steps.Dequeue();
        if (step.StartsWith("click "))
        {
            Click(step.Substring(6).Trim());
        }
        else
        {
            EngineHost.Hold(step, 0.1f);
        }
        nextStep = EngineHost.Time + 0.2;
    }
    if (lines.IsCompleted && steps.Count == 0 && end == double.MaxValue)
    {
        end = Math.Max(nextStep, EngineHost.Time) + 1;
    }
    EngineHost.Frame();
    double ahead = EngineHost.Time - clock.Elapsed.TotalSeconds;
    if (ahead > 0)
    {
        Thread.Sleep(TimeSpan.FromSeconds(ahead));
    }
}

static void Click(string target)
{
    string[] parts = target.Split('.');
    Type type = typeof(PlayerScript).Assembly.GetType(parts[0]);
    MonoBehaviour script = type == null ? null : EngineHost.Find(type);
    MethodInfo method = parts.Length == 2 ? type?.GetMethod(parts[1], BindingFlags.Instance | BindingFlags.Public, Type.EmptyTypes) : null;
    if (script == null || method == null)
    {
        Console.WriteLine("no live script has a public method " + target);
        return;
    }
    method.Invoke(script, null);
}
