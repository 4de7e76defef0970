// Stand-in for Unity's runtime services: Debug, Application, PlayerPrefs (kept in a file under
// persistentDataPath), Resources (files in any Resources folder below dataPath, and the prefabs the
// host registers), TextAsset, Sprite, WWW with the stand-in's asset bundles (a zip of image files),
// LayerMask and the Android Java bridge (which records its calls).
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public static class Debug
    {
        static void Write(string line)
        {
            Engine.log.Add(line);
            Console.WriteLine(line);
        }
        public static void Log(object message) { Write(message == null ? "Null" : message.ToString()); }
        public static void Log(object message, Object context) { Log(message); }
        public static void LogWarning(object message) { Write("Warning: " + message); }
        public static void LogWarning(object message, Object context) { LogWarning(message); }
        public static void LogError(object message) { Write("Error: " + message); }
        public static void LogError(object message, Object context) { LogError(message); }
        public static void LogException(Exception exception) { Write("Exception: " + exception.GetType().Name + ": " + exception.Message); }
        public static void LogException(Exception exception, Object context) { LogException(exception); }
    }

    public static class Application
    {
        /// <summary>Set by the host; the player points it at src/.</summary>
        public static string dataPath { get; set; } = Directory.GetCurrentDirectory();
        /// <summary>Set by the host; by default a folder of the user's local data.</summary>
        public static string persistentDataPath { get; set; } =
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "UnityStandIn");
        public static string streamingAssetsPath { get { return dataPath + "/StreamingAssets"; } }
        /// <summary>
        /// Only logs and raises the host's quit flag, whereas Unity closes the player and ignores
        /// the call in the editor.
        /// </summary>
        public static void Quit()
        {
            Debug.Log("Application.Quit");
            Engine.quitRequested = true;
        }
    }

    /// <summary>Kept in persistentDataPath/PlayerPrefs.json, written on every change.</summary>
    public static class PlayerPrefs
    {
        static string loadedFrom;
        static Dictionary<string, string> values;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        static Dictionary<string, string> Values
        {
            get
            {
                if (loadedFrom != FilePath)
                {
                    loadedFrom = FilePath;
                    values = File.Exists(FilePath)
                        ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath))
                        : new Dictionary<string, string>();
                }
                return values;
            }
        }

        static void Set(string key, string value)
        {
            Values[key] = value;
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(values));
        }

        static string Get(string key, string kind)
        {
            string v;
            return Values.TryGetValue(key, out v) && v.StartsWith(kind) ? v.Substring(kind.Length) : null;
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void SetString(string key, string value) { Set(key, "s:" + value); }
        public static string GetString(string key) { return Get(key, "s:") ?? ""; }
        public static void SetInt(string key, int value) { Set(key, "i:" + value); }
        public static int GetInt(string key) { string v = Get(key, "i:"); return v == null ? 0 : int.Parse(v); }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public class Sprite : Object
    {
        internal Sprite(string name) { this.name = name; }
    }

    public static class Resources
    {
        static readonly string[] textFiles = { ".txt", ".ini", ".json", ".xml", ".csv" };

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
        public static Object Load(string path, Type systemTypeInstance)
        {
            GameObject prefab = Engine.Prefab(path);
            if (prefab != null) return As(prefab, systemTypeInstance);
            foreach (string folder in Folders())
            {
                string dir = Path.GetDirectoryName(Path.Combine(folder, path));
                if (!Directory.Exists(dir)) continue;
                foreach (string file in Directory.GetFiles(dir, Path.GetFileName(path) + ".*"))
                {
                    Object found = As(FromFile(file), systemTypeInstance);
                    if (found != null) return found;
                }
            }
            return null;
        }

        public static T[] LoadAll<T>(string path) where T : Object { return LoadAll(path, typeof(T)).Cast<T>().ToArray(); }
        public static Object[] LoadAll(string path, Type systemTypeInstance)
        {
            IEnumerable<Object> files = Folders().Select(f => Path.Combine(f, path)).Where(Directory.Exists)
                .SelectMany(d => Directory.GetFiles(d).OrderBy(f => f)).Select(FromFile);
            return Engine.PrefabsIn(path).Cast<Object>().Concat(files).Select(o => As(o, systemTypeInstance)).Where(o => o != null).ToArray();
        }

        static IEnumerable<string> Folders()
        {
            return Directory.Exists(Application.dataPath)
                ? Directory.GetDirectories(Application.dataPath, "Resources", SearchOption.AllDirectories).OrderBy(d => d)
                : Enumerable.Empty<string>();
        }

        static Object FromFile(string file)
        {
            string name = Path.GetFileNameWithoutExtension(file);
            string ext = Path.GetExtension(file).ToLowerInvariant();
            // Every .png or .jpg loads as a Sprite with only a name and no pixels, whereas in
            // Unity the main asset of an image is a Texture2D.
            if (ext == ".png" || ext == ".jpg") return new Sprite(name);
            if (textFiles.Contains(ext)) return new TextAsset { name = name, text = File.ReadAllText(file) };
            return null;
        }

        static Object As(Object o, Type type)
        {
            if (o == null || type.IsInstanceOfType(o)) return o;
            GameObject go = o as GameObject;
            return go != null && typeof(Component).IsAssignableFrom(type) ? go.GetComponent(type) : null;
        }
    }

    /// <summary>Reads file:// addresses at once; a missing file sets error.</summary>
    public class WWW
    {
        byte[] bytes;
        public string error { get; private set; }
        /// <summary>
        /// Always true because the constructor has already read the file, whereas Unity's WWW loads
        /// in the background and sets isDone when finished; only local files are read here, so a
        /// web address just ends with error set.
        /// </summary>
        public bool isDone { get { return true; } }

        public WWW(string url)
        {
            string path = url.StartsWith("file://") ? url.Substring(7) : url;
            if (File.Exists(path)) bytes = File.ReadAllBytes(path);
            else error = "Couldn't open file " + path;
        }

        public AssetBundle assetBundle { get { return bytes == null ? null : new AssetBundle(bytes); } }

        public void Dispose() { bytes = null; }
    }

    /// <summary>The stand-in's bundle format: a zip whose image files become Sprites named by their files.</summary>
    public class AssetBundle : Object
    {
        readonly List<Object> assets = new List<Object>();

        internal AssetBundle(byte[] zip)
        {
            using (ZipArchive archive = new ZipArchive(new MemoryStream(zip)))
                foreach (ZipArchiveEntry e in archive.Entries.OrderBy(e => e.FullName))
                    if (e.Name.EndsWith(".png") || e.Name.EndsWith(".jpg"))
                        assets.Add(new Sprite(Path.GetFileNameWithoutExtension(e.Name)));
        }

        public AssetBundleRequest LoadAllAssetsAsync<T>() where T : Object
        {
            return new AssetBundleRequest(assets.OfType<T>().Cast<Object>().ToArray());
        }
    }

    public class AssetBundleRequest : AsyncOperation
    {
        public Object[] allAssets { get; private set; }
        internal AssetBundleRequest(Object[] assets)
        {
            allAssets = assets;
            Finish();
        }
    }

    public struct LayerMask
    {
        static readonly string[] builtIn = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI" };
        /// <summary>The engine's built-in layers; -1 for any other name.</summary>
        public static int NameToLayer(string layerName) { return layerName == null ? -1 : Array.IndexOf(builtIn, layerName); }
    }

    /// <summary>A Java object on the Android side: the calls are recorded, and an activity prints the intents it starts.</summary>
    public class AndroidJavaObject
    {
        /// <summary>Every call made, as "class.method(args)".</summary>
        public static readonly List<string> calls = new List<string>();
        readonly string className;
        readonly Dictionary<string, object[]> received = new Dictionary<string, object[]>();

        /// <summary>
        /// The constructor arguments are ignored, whereas Unity passes them to the Java
        /// constructor.
        /// </summary>
        public AndroidJavaObject(string className, params object[] args) { this.className = className; }

        public T GetStatic<T>(string fieldName)
        {
            calls.Add(className + "." + fieldName);
            object value = typeof(T) == typeof(string) ? (object)(className + "." + fieldName) : new AndroidJavaObject(className + "." + fieldName);
            return (T)value;
        }

        public T Call<T>(string methodName, params object[] args)
        {
            Call(methodName, args);
            // Returns this object cast to T instead of a Java result, so Call<string> or Call<int>
            // throw an InvalidCastException here, where Unity returns the Java method's value.
            return (T)(object)this;
        }

        public void Call(string methodName, params object[] args)
        {
            calls.Add(className + "." + methodName + "(" + string.Join(", ", args) + ")");
            received[methodName] = args;
            if (methodName == "startActivity")
            {
                AndroidJavaObject intent = (AndroidJavaObject)args[0];
                Debug.Log("startActivity: action=" + intent.Arg("setAction", 0) + " text=" + intent.Arg("putExtra", 1) + " type=" + intent.Arg("setType", 0));
            }
        }

        object Arg(string method, int index)
        {
            object[] args;
            return received.TryGetValue(method, out args) ? args[index] : null;
        }

        public override string ToString() { return className; }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
