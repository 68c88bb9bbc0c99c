using System.IO;
using System.Text.Json;

//keeps an object in a file, as JSON, across restarts
public static class MySerializer
{
    static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

    public static void Save<T>(string path, T obj)
    {
        File.WriteAllText(path, JsonSerializer.Serialize(obj, options));
    }

    public static T Load<T>(string path)
    {
        return JsonSerializer.Deserialize<T>(File.ReadAllText(path), options);
    }
}
