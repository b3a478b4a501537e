using System.IO;
using System.Text.Json;
using UnityEngine;

/// <summary>
/// The player's save: the live Progress, Times and KongStats records, and the copy of the progress
/// kept for the cloud, in one file under the persistent data folder.
/// </summary>
public static class SaveObject {
    class SaveFile {
        public Progress progress = new Progress();
        public Times times = new Times();
        public KongStats kongStats = new KongStats();
        public Progress progressCloud;
    }

    static SaveFile save = new SaveFile();
    static string path;
    static JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

    public static Progress progressCloud;

    /// <summary>
    /// Reads the save of that name, or starts a new one; true when one was found.
    /// </summary>
    public static bool Initialize(string name) {
        path = Path.Combine(Application.persistentDataPath, name);
        bool found = File.Exists(path);
        save = found ? JsonSerializer.Deserialize<SaveFile>(File.ReadAllText(path), options) : new SaveFile();
        progressCloud = save.progressCloud;
        Master.caller.Call("SaveUpdated");
        return found;
    }

    public static T Get<T>() where T : class {
        if (typeof(T) == typeof(Progress))
            return save.progress as T;
        if (typeof(T) == typeof(Times))
            return save.times as T;
        return save.kongStats as T;
    }

    public static void Save() {
        save.progressCloud = progressCloud;
        File.WriteAllText(path, JsonSerializer.Serialize(save, options));
    }
}
