using System;
using System.IO;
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
        Engine.Reset();
        foreach (Type type in typeof(MotoState).Assembly.GetTypes())
        {
            if (type.IsGenericTypeDefinition || type.Name.Contains('<')) continue;
            foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (!f.IsInitOnly && !f.IsLiteral) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
            }
            type.TypeInitializer?.Invoke(null, null);
        }
    }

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
