using System.IO;
using UnityEngine;

/// <summary>
/// Stores one save as JSON text in a file under the game's persistent data folder.
/// </summary>
public static class SaveSystem
{
    /// <summary>
    /// Each save overwrites the single file with a fresh snapshot of the player.
    /// </summary>
    public static void SavePlayer(PlayerController player)
    {
        string path = Application.persistentDataPath + "/D&Dsave.bin";

        PlayerData data = new PlayerData(player);

        File.WriteAllText(path, JsonUtility.ToJson(data));
    }

    /// <summary>
    /// Returns null when the file is missing or when JsonUtility rejects its text with an
    /// ArgumentException, logging an error in both cases, so callers must check for null.
    /// </summary>
    public static PlayerData LoadPlayer()
    {
        string path = Application.persistentDataPath + "/D&Dsave.bin";
        if (File.Exists(path))
        {
            PlayerData data;
            try
            {
                data = JsonUtility.FromJson<PlayerData>(File.ReadAllText(path));
            }
            catch (System.ArgumentException)
            {
                Debug.LogError("Save file " + path);
                return null;
            }

            return data;
        }
        else
        {
            Debug.LogError("Save file " + path);
            return null;
        }
    }
}
