using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts with fresh saved data in its own folder, the game's statics at their
/// initial values and no scene; it fails if a script threw.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly string dataPath = Path.Combine(Path.GetTempPath(), "motorace-test-" + Guid.NewGuid().ToString("N"));

    protected GameTest()
    {
        Environment.SetEnvironmentVariable("MOTORACE_DATA_PATH", dataPath);
        Restart();
    }

    private static readonly List<(FieldInfo field, object value)> initial = typeof(MotoState).Assembly.GetTypes()
        .Where(t => !t.IsGenericTypeDefinition && !t.Name.Contains('<'))
        .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
        .Where(f => !f.IsInitOnly && !f.IsLiteral).Select(f => (f, f.GetValue(null))).ToList();

    /// <summary>A new run of the game on the same saved data: statics back to their start values.</summary>
    protected static void Restart()
    {
        Engine.Reset();
        foreach ((FieldInfo field, object value) in initial)
        {
            field.SetValue(null, value is Array array ? array.Clone() : value is IList list ? Activator.CreateInstance(list.GetType(), list) : value);
        }
        foreach (FieldInfo store in typeof(com.shephertz.app42.paas.sdk.csharp.App42API).Assembly.GetTypes()
            .Where(t => t.Namespace?.StartsWith("com.shephertz") == true).SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.NonPublic)))
        {
            (store.GetValue(null) as IDictionary)?.Clear();
            (store.GetValue(null) as IList)?.Clear();
        }
    }

    /// <summary>An object of the scene by name, active or not.</summary>
    protected static GameObject Any(string name) => Engine.Objects.First(o => o.name == name);

    /// <summary>Starts the scene as the example does, runs the commands, gives the last screen.</summary>
    protected static string Play(string scene, params string[] commands)
    {
        Host.Start(scene);
        string screen = Host.Screen();
        foreach (string command in commands) screen = Host.Do(command);
        return screen;
    }

    public void Dispose()
    {
        Assert.Empty(Engine.errors);
        Engine.Reset();
        if (Directory.Exists(dataPath)) Directory.Delete(dataPath, true);
    }
}
