// Replaces the maker's engine layer (not its code): the saved GameDb, kept as GameDb.json under
// Application.persistentDataPath.
using System.IO;
using System.Text.Json;
using UnityEngine;

public class OGDatastore : Singleton<OGDatastore>
{
    private static readonly JsonSerializerOptions s_json = new JsonSerializerOptions { IncludeFields = true, IgnoreReadOnlyProperties = true };

    public GameDb GameDb { get; private set; }

    private static string FilePath
    {
        get { return Path.Combine(Application.persistentDataPath, "GameDb.json"); }
    }

    internal static string ToJson(GameDb gameDb)
    {
        return JsonSerializer.Serialize(gameDb, s_json);
    }

    #region MonoBehaviour implementation

    private void Awake()
    {
        GameDb = File.Exists(FilePath) ? JsonSerializer.Deserialize<GameDb>(File.ReadAllText(FilePath), s_json) : new GameDb();
    }

    private void OnApplicationQuit()
    {
        SaveGameDbToDisk();
    }

    #endregion // MonoBehaviour implementation

    public void SaveGameDbToDisk()
    {
        Directory.CreateDirectory(Application.persistentDataPath);
        File.WriteAllText(FilePath, ToJson(GameDb));
        OG.Log("[OGDatastore] GameDb saved");
    }
}
