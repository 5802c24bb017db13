// Stand-in for the engine (Unity): the phone's side of it (saved preferences, the data folder,
// scenes, the network, a signed-in game-services account) for the scripts on this machine.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        internal static readonly List<string> scenes = new List<string>();

        /// <summary>The folder named by the environment variable PERSISTENT_DATA_PATH, else one
        /// in the user's application data.</summary>
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "BricksAndBalls");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;

        public static int loadedLevel => scenes.IndexOf(PlayerLoop.scene);

        public static void LoadLevel(int index) => SceneManagement.SceneManager.LoadSceneAsync(scenes[index]);

        public static void Quit() => PlayerLoop.quit = true;

        public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);
    }

    /// <summary>Ints, floats and strings kept in a file under persistentDataPath; a missing key
    /// reads 0, 0f or "".</summary>
    public static class PlayerPrefs
    {
        class Store
        {
            public Dictionary<string, int> ints = new Dictionary<string, int>();
            public Dictionary<string, float> floats = new Dictionary<string, float>();
            public Dictionary<string, string> strings = new Dictionary<string, string>();
        }

        static string file;
        static Store store = new Store();

        static string Where => Path.Combine(Application.persistentDataPath, "playerprefs.json");

        internal static void Load()
        {
            file = Where;
            store = File.Exists(file) ? JsonUtility.FromJson<Store>(File.ReadAllText(file)) : new Store();
        }

        static Store Read()
        {
            if (file != Where) Load();
            return store;
        }


        static void Set<T>(Dictionary<string, T> kind, string key, T value)
        {
            Store s = Read();
            s.ints.Remove(key);
            s.floats.Remove(key);
            s.strings.Remove(key);
            kind[key] = value;
            File.WriteAllText(file, JsonUtility.ToJson(s));
        }

        public static int GetInt(string key) => Read().ints.GetValueOrDefault(key);
        public static float GetFloat(string key) => Read().floats.GetValueOrDefault(key);
        public static string GetString(string key) => Read().strings.GetValueOrDefault(key, "");
        public static void SetInt(string key, int value) => Set(Read().ints, key, value);
        public static void SetFloat(string key, float value) => Set(Read().floats, key, value);
        public static void SetString(string key, string value) => Set(Read().strings, key, value);
    }

    /// <summary>Public fields to and from JSON.</summary>
    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);
        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
    }

    public static class Social
    {
        public static readonly SocialPlatforms.LocalUser localUser = new SocialPlatforms.LocalUser();

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Console.WriteLine("ReportProgress " + achievementID + " " + progress);
            callback(localUser.authenticated);
        }
    }
}

namespace UnityEngine.SocialPlatforms
{
    // The game-services account of the phone: signed in unless a test says otherwise.
    public class LocalUser
    {
        public bool authenticated = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>On the next frame the scene's objects go and the host builds the named scene.</summary>
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            PlayerLoop.nextScene = sceneName;
            PlayerLoop.nextLoad = new AsyncOperation();
            return PlayerLoop.nextLoad;
        }
    }
}
