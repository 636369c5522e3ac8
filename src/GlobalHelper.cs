/*
 * Reads and writes the game's [Serializable] objects as binary files: save data, the volume, the
 * gallery flags and the editors' lists. ReadData gives null where no file is yet.
 */
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

public sealed class GlobalHelper {

    private static readonly GlobalHelper _instance = new GlobalHelper();

    public static GlobalHelper Instance {
        get {
            return _instance;
        }
    }

    public void SaveData(object data, string path) {
        using (FileStream fs = File.Create(path)) {
            new BinaryFormatter().Serialize(fs, data);
        }
    }

    public object ReadData(string path) {
        if (!File.Exists(path)) {
            return null;
        }
        using (FileStream fs = File.OpenRead(path)) {
            return new BinaryFormatter().Deserialize(fs);
        }
    }

    public object ReadStreammingAsset(string name) {
        return ReadData(Path.Combine(Application.streamingAssetsPath, name));
    }
}
