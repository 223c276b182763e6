using System;
using System.IO;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// Saves and loads plain JSON files under Application.persistentDataPath. An object held twice,
/// such as the equipped weapon in its inventory slot, is written once and loaded as one object.
/// </summary>
public class JSONDataService : IDataService
{
    private static JsonSerializerSettings settings = new JsonSerializerSettings { PreserveReferencesHandling = PreserveReferencesHandling.Objects };

    public bool SaveData<T>(string relative_path, T data, bool encrypted)
    {
        string path = Application.persistentDataPath + relative_path;

        try
        {
            File.WriteAllText(path, JsonConvert.SerializeObject(data, Formatting.Indented, settings));
            return true;
        }
        catch (Exception e)
        {
            Debug.LogError("Unable to save data due to: " + e.Message);
            return false;
        }
    }

    /// <summary>
    /// Throws when the file is missing or cannot be read.
    /// </summary>
    public T LoadData<T>(string relative_path, bool encrypted)
    {
        string path = Application.persistentDataPath + relative_path;

        return JsonConvert.DeserializeObject<T>(File.ReadAllText(path), settings);
    }
}
