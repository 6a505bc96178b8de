// Stand-in for the engine's Debug, Application, Resources, TextAsset and LayerMask.
using System;
using System.IO;

namespace UnityEngine
{
    // Log lines go to the console as they happen.
    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        private static string dataPath;

        // Where the game keeps its files: set by the player or a test; by default a folder
        // "UnityPersistentData" in the temp folder. The folder is made when read.
        public static string persistentDataPath
        {
            get
            {
                dataPath ??= Path.Combine(Path.GetTempPath(), "UnityPersistentData");
                Directory.CreateDirectory(dataPath);
                return dataPath;
            }
            set => dataPath = value;
        }

        // Set by Quit; the player ends its loop when it sees it.
        public static bool quitRequested { get; internal set; }

        public static void Quit()
        {
            quitRequested = true;
        }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text)
        {
            this.text = text;
        }

        public string text { get; }

        public override string ToString() => text;
    }

    // Loads from the folder `root` (settable). When it is not set: a "Resources" folder beside the
    // running assembly, else the first "src/Resources" found going up from the
    // current directory. The path has no extension, as in the engine.
    public static class Resources
    {
        public static string root;

        public static T Load<T>(string path) where T : Object
        {
            root ??= FindRoot();
            if (root == null || typeof(T) != typeof(TextAsset) && typeof(T) != typeof(Object))
            {
                return null;
            }
            string dir = Path.Combine(root, Path.GetDirectoryName(path) ?? "");
            string stem = Path.GetFileName(path);
            if (!Directory.Exists(dir))
            {
                return null;
            }
            string file = Path.Combine(dir, stem + ".txt");
            if (!File.Exists(file))
            {
                file = Array.Find(Directory.GetFiles(dir), f => Path.GetFileNameWithoutExtension(f) == stem);
            }
            return file == null ? null : (T)(Object)new TextAsset(File.ReadAllText(file)) { name = stem };
        }

        private static string FindRoot()
        {
            string beside = Path.Combine(AppContext.BaseDirectory, "Resources");
            if (Directory.Exists(beside))
            {
                return beside;
            }
            for (DirectoryInfo d = new DirectoryInfo(Directory.GetCurrentDirectory()); d != null; d = d.Parent)
            {
                string candidate = Path.Combine(d.FullName, "src", "Resources");
                if (Directory.Exists(candidate))
                {
                    return candidate;
                }
            }
            return null;
        }
    }

    public struct LayerMask
    {
        // The engine's built-in layers; other names give -1.
        public static int NameToLayer(string layerName)
        {
            switch (layerName)
            {
                case "Default": return 0;
                case "TransparentFX": return 1;
                case "Ignore Raycast": return 2;
                case "Water": return 4;
                case "UI": return 5;
                default: return -1;
            }
        }
    }
}
