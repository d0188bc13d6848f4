// Stands in for Easy Save 3: every key kept in one JSON file in ES3.Folder.
using System.IO;
using Newtonsoft.Json.Linq;

public static class ES3
{
    /// <summary>Folder of the save file; the start and the tests set it.</summary>
    public static string Folder = ".";

    private static string FilePath => Path.Combine(Folder, "SaveFile.json");

    public static bool KeyExists(string key)
    {
        return Read().ContainsKey(key);
    }

    public static T Load<T>(string key)
    {
        return Read()[key].ToObject<T>();
    }

    public static void Save<T>(string key, T value)
    {
        var data = Read();
        data[key] = value == null ? JValue.CreateNull() : JToken.FromObject(value);
        Write(data);
    }

    public static void DeleteKey(string key)
    {
        var data = Read();
        data.Remove(key);
        Write(data);
    }

    private static JObject Read()
    {
        return File.Exists(FilePath) ? JObject.Parse(File.ReadAllText(FilePath)) : new JObject();
    }

    private static void Write(JObject data)
    {
        Directory.CreateDirectory(Folder);
        File.WriteAllText(FilePath, data.ToString());
    }
}
