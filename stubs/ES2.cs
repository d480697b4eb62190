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

    private static Dictionary<string, string> Read() => File.Exists(FilePath)
        ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath))
        : new Dictionary<string, string>();

    public static void Save<T>(T value, string identifier)
    {
        Dictionary<string, string> values = Read();
        values[Tag(identifier)] = Convert.ToString(value, CultureInfo.InvariantCulture);
        Directory.CreateDirectory(Application.persistentDataPath);
        File.WriteAllText(FilePath, JsonSerializer.Serialize(values));
    }

    public static T Load<T>(string identifier) => (T)Convert.ChangeType(Read()[Tag(identifier)], typeof(T), CultureInfo.InvariantCulture);

    public static bool Exists(string identifier) => Read().ContainsKey(Tag(identifier));
}
