// Stand-in for the Easy Save 2 library: each value is kept under its tag (the part before '?';
// the encryption options after it are not applied) in one file in Application.persistentDataPath,
// so it survives a restart.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;
using UnityEngine;

public static class ES2
{
    private static string FilePath => Path.Combine(Application.persistentDataPath, "ES2.json");

    private static string Tag(string identifier) => identifier.Split('?')[0];

    /// <summary>The file's values, read once; Engine.Reset forgets them.</summary>
    internal static Dictionary<string, string> values;

    private static Dictionary<string, string> Values => values ??= File.Exists(FilePath)
        ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath))
        : new Dictionary<string, string>();

    public static void Save<T>(T value, string identifier)
    {
        Values[Tag(identifier)] = Convert.ToString(value, CultureInfo.InvariantCulture);
        Directory.CreateDirectory(Application.persistentDataPath);
        File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
    }

    public static T Load<T>(string identifier) => (T)Convert.ChangeType(Values[Tag(identifier)], typeof(T), CultureInfo.InvariantCulture);

    public static bool Exists(string identifier) => Values.ContainsKey(Tag(identifier));
}
