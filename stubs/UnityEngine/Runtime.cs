// Stand-in for Unity's Time, Debug, Application, Screen and Resources (not the real engine): fixed 1/30 s frames, console logging, scene loading through Engine, files under the Resources folder.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime => Engine.dt;
        public static float time => (float)Engine.now;
        public static float realtimeSinceStartup => (float)Engine.real;
        public static float timeScale { get => Engine.timeScale; set => Engine.timeScale = Math.Max(0f, value); }
    }

    public static class Debug
    {
        static readonly object gate = new object();
        public static void Log(object message) => Write("", message);
        public static void LogWarning(object message) => Write("[Warning] ", message);
        public static void LogError(object message) => Write("[Error] ", message);
        /// <summary>
        /// The body is empty, so nothing is drawn, unlike Unity, which draws the ray in the Scene
        /// view.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
        internal static void Write(string prefix, object message)
        {
            lock (gate) Console.WriteLine(prefix + (message ?? "Null"));
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Width and height are fixed at 960 by 640 in this stub, unlike Unity, which reports the
        /// current screen size.
        /// </summary>
        public static int width => 960;
        public static int height => 640;
    }

    public static class Application
    {
        /// <summary>
        /// Always Android in this stub, unlike Unity, which reports the platform the game runs on.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.Android;
        public static string dataPath => AppContext.BaseDirectory.TrimEnd('/', '\\');
        public static string persistentDataPath
        {
            get
            {
                string p = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(p)) p = Path.Combine(AppContext.BaseDirectory, "PersistentData");
                Directory.CreateDirectory(p);
                return p.TrimEnd('/', '\\');
            }
        }
        // 关卡在下一帧开始时加载
        public static void LoadLevel(string name) => Engine.ScheduleLoad(Engine.SceneIndex(name), null);
        public static void LoadLevel(int index) => Engine.ScheduleLoad(index, null);
        public static AsyncOperation LoadLevelAsync(string levelName)
        {
            var op = new AsyncOperation();
            Engine.ScheduleLoad(Engine.SceneIndex(levelName), op);
            return op;
        }
        public static void Quit() => Engine.QuitRequested = true;
        /// <summary>
        /// Only logs the URL here, unlike Unity, which opens it.
        /// </summary>
        public static void OpenURL(string url) => Debug.Log("OpenURL: " + url);
    }

    public static class Resources
    {
        internal static readonly Dictionary<(string, Type), Object> cache = new Dictionary<(string, Type), Object>();

        public static Object Load(string path) => Load(path, typeof(Object));
        // 有文件: TextAsset; 没有文件: 空白的预制体 (或该类型的空白对象)
        public static Object Load(string path, Type systemTypeInstance)
        {
            Type type = systemTypeInstance ?? typeof(Object);
            string file = Resolve(path, false);
            if (file != null && type.IsAssignableFrom(typeof(TextAsset))) return new TextAsset(file);
            string name = path.Substring(path.LastIndexOf('/') + 1);
            if (cache.TryGetValue((path, type), out Object o) && Object.Alive(o)) return o;
            // A GameObject or Component type gets a blank object here even when no asset exists,
            // unlike Unity, which returns null for a path it cannot find.
            if (type.IsAssignableFrom(typeof(GameObject))) o = new GameObject(name, true) { blank = true };
            else if (typeof(Component).IsAssignableFrom(type)) o = ((GameObject)Load(path, typeof(GameObject))).GetComponent(type);
            else if (!type.IsAbstract && typeof(Object).IsAssignableFrom(type))
            {
                try { o = (Object)Activator.CreateInstance(type, true); o.name = name; }
                catch (Exception) { return null; }
            }
            else return null;
            return cache[(path, type)] = o;
        }
        // 文件夹下的每个文件: 类型容得下 TextAsset 时是 TextAsset, 否则是以文件命名的空白对象 (如 GameObject 预制体)
        public static Object[] LoadAll(string path, Type systemTypeInstance)
        {
            Type type = systemTypeInstance ?? typeof(Object);
            var list = new List<Object>();
            string root = Resolve("", true), dir = Resolve(path, true), file = Resolve(path, false);
            var files = dir != null ? Directory.GetFiles(dir, "*", SearchOption.AllDirectories) : file != null ? new[] { file } : new string[0];
            Array.Sort(files, StringComparer.Ordinal);
            foreach (string f in files)
            {
                if (f.EndsWith(".meta")) continue;
                if (type.IsAssignableFrom(typeof(TextAsset))) { list.Add(new TextAsset(f)); continue; }
                string rel = Path.GetRelativePath(root, f).Replace('\\', '/');
                Object o = Load(rel.Substring(0, rel.Length - Path.GetExtension(rel).Length), type);
                if (o != null) list.Add(o);
            }
            return list.ToArray();
        }
        // 路径不分大小写, 文件可带任意扩展名
        static string Resolve(string path, bool dir)
        {
            string cur = Engine.ResourcesPath;
            string[] segs = (path ?? "").Split(new[] { '/', '\\' }, StringSplitOptions.RemoveEmptyEntries);
            if (segs.Length == 0) return dir && Directory.Exists(cur) ? cur : null;
            for (int i = 0; i < segs.Length; i++)
            {
                if (!Directory.Exists(cur)) return null;
                bool last = i == segs.Length - 1, wantFile = last && !dir;
                string next = null;
                foreach (string e in wantFile ? Directory.GetFiles(cur) : Directory.GetDirectories(cur))
                {
                    string fn = Path.GetFileName(e);
                    if (fn.EndsWith(".meta")) continue;
                    if (string.Equals(fn, segs[i], StringComparison.OrdinalIgnoreCase)
                        || wantFile && string.Equals(Path.GetFileNameWithoutExtension(e), segs[i], StringComparison.OrdinalIgnoreCase)) { next = e; break; }
                }
                if (next == null) return null;
                cur = next;
            }
            return cur;
        }
    }

    public class TextAsset : Object
    {
        string path;
        internal TextAsset() { }
        internal TextAsset(string file) { path = file; name = Path.GetFileNameWithoutExtension(file); }
        public string text => path == null ? "" : File.ReadAllText(path);
        public byte[] bytes => path == null ? new byte[0] : File.ReadAllBytes(path);
        public override string ToString() => text;
    }
}
