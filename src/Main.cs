using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

/// <summary>
/// The game's one instance for the run: the data records by key and the player's data, read once from
/// Resources/GameData.json, so cash and unlocks last across scenes.
/// </summary>
public class Main
{
    static Main instance;
    DataFile file;
    Dictionary<string, object> gameData;

    public static Main Sington()
    {
        if (instance == null)
        {
            instance = new Main();
        }
        return instance;
    }

    Main()
    {
        file = JsonSerializer.Deserialize<DataFile>(Resources.Load<TextAsset>("GameData").text, new JsonSerializerOptions { IncludeFields = true });
        gameData = file.schemas.Values.SelectMany(records => records).ToDictionary(record => record.Key, record => (object)record);
    }

    public Dictionary<string, object> GetGameDate()
    {
        return gameData;
    }

    /// <summary>
    /// The keys of the schema's records, in the data file's order.
    /// </summary>
    public List<string> GetKeysBySchema(string schema)
    {
        return file.schemas[schema].Select(record => record.Key).ToList();
    }

    public UserData GetUserData()
    {
        return file.user;
    }

    class DataFile
    {
        public UserData user { get; set; }
        public Dictionary<string, List<GameDataEditor.GDESceneDataData>> schemas { get; set; }
    }
}

public class UserData
{
    public string nowScene;
    public int money;
    public int nowlevel;
}
