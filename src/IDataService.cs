/*
 * Contract for saving and loading typed data at relative paths, optionally encrypted.
 */
using UnityEngine;

public interface IDataService
{
    bool SaveData<T>(string relative_path, T data, bool encrypted);

    T LoadData<T>(string relative_path, bool encrypted);
}
