// Stand-in for Easy Save 2's ES2 class: each key is a JSON file in Application.persistentDataPath.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Text.Json.Serialization;
using UnityEngine;

public static class ES2
{
    static readonly JsonSerializerOptions options = new JsonSerializerOptions
    {
        IncludeFields = true,
        IgnoreReadOnlyProperties = true,
        NumberHandling = JsonNumberHandling.AllowNamedFloatingPointLiterals,
    };

    /// <summary>
    /// Invalid characters become '_', so "data.txt?tag=a" gets its own file here. Easy Save 2 reads
    /// ?tag= as a tag inside data.txt.
    /// </summary>
    static string PathOf(string key)
    {
        foreach (var c in Path.GetInvalidFileNameChars()) key = key.Replace(c, '_');
        return Path.Combine(Application.persistentDataPath, key);
    }

    static void Write(object value, System.Type type, string key)
    {
        Directory.CreateDirectory(Application.persistentDataPath);
        File.WriteAllText(PathOf(key), JsonSerializer.Serialize(value, type, options));
    }

    static T Read<T>(string key)
    {
        var path = PathOf(key);
        if (!File.Exists(path)) throw new FileNotFoundException("ES2: no data saved with key '" + key + "'", path);
        return JsonSerializer.Deserialize<T>(File.ReadAllText(path), options);
    }

    public static bool Exists(string key) => File.Exists(PathOf(key));
    public static void Save<T>(T value, string key) => Write(value, typeof(T), key);
    public static void Save<T>(List<T> value, string key) => Write(value, typeof(List<T>), key);
    public static T Load<T>(string key) => Read<T>(key);
    public static List<T> LoadList<T>(string key) => Read<List<T>>(key);
}
