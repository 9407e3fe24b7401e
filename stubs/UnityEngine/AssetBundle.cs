// Stand-in for UnityEngine.AssetBundle, AssetBundleCreateRequest, Resources and TextAsset (Unity 4
// API). A bundle file is a zip of named entries. An entry is found by name with or without path and
// extension, case-insensitively. A text entry (.txt .xml .json .bytes .csv, or any entry asked for
// as TextAsset) loads as a TextAsset; anything else as a blank placeholder GameObject named after
// the entry: an inactive prefab-like asset, out of the scene until instantiated. mainAsset is the
// entry named "mainAsset" if there is one, else the first entry. A bundle stays loaded until
// Unload; an entry of a loaded bundle named after a level is that level's scene (scene bundles, see
// Application.LoadLevelAdditiveAsync). Resources.Load reads
// <dataPath>/Resources/<path>.* when present, else answers a placeholder GameObject.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine
{
    public sealed class AssetBundle : Object
    {
        private readonly List<KeyValuePair<string, byte[]>> m_Entries = new List<KeyValuePair<string, byte[]>>();
        private readonly Dictionary<string, Object> m_Loaded = new Dictionary<string, Object>();
        internal static readonly List<AssetBundle> s_Live = new List<AssetBundle>();

        private AssetBundle()
        {
        }

        internal static AssetBundle FromBytes(byte[] bytes)
        {
            AssetBundle bundle = new AssetBundle();
            try
            {
                using (ZipArchive zip = new ZipArchive(new MemoryStream(bytes ?? new byte[0]), ZipArchiveMode.Read))
                {
                    foreach (ZipArchiveEntry entry in zip.Entries)
                    {
                        if (entry.FullName.EndsWith("/"))
                        {
                            continue;
                        }
                        using (Stream stream = entry.Open())
                        using (MemoryStream content = new MemoryStream())
                        {
                            stream.CopyTo(content);
                            bundle.m_Entries.Add(new KeyValuePair<string, byte[]>(entry.FullName, content.ToArray()));
                        }
                    }
                }
            }
            catch (InvalidDataException)
            {
                Debug.LogError("Error while loading AssetBundle: the data is not an asset bundle (zip)");
                return null;
            }
            s_Live.Add(bundle);
            return bundle;
        }

        public static AssetBundle CreateFromFile(string path)
        {
            return File.Exists(path) ? FromBytes(File.ReadAllBytes(path)) : null;
        }

        public static AssetBundleCreateRequest CreateFromMemory(byte[] binary)
        {
            return new AssetBundleCreateRequest(FromBytes(binary));
        }

        public static AssetBundle CreateFromMemoryImmediate(byte[] binary)
        {
            return FromBytes(binary);
        }

        public Object mainAsset
        {
            get
            {
                int index = Find("mainAsset");
                return m_Entries.Count == 0 ? null : LoadEntry(index < 0 ? 0 : index, null);
            }
        }

        public Object Load(string name, Type type)
        {
            int index = Find(name);
            return index < 0 ? null : LoadEntry(index, type);
        }

        public void Unload(bool unloadAllLoadedObjects)
        {
            if (unloadAllLoadedObjects)
            {
                foreach (Object asset in m_Loaded.Values)
                {
                    Scene.DestroyNow(asset);
                }
            }
            m_Loaded.Clear();
            m_Destroyed = true;
            s_Live.Remove(this);
        }

        private int Find(string name)
        {
            HashSet<string> wanted = new HashSet<string>(NameForms(name), StringComparer.OrdinalIgnoreCase);
            for (int i = 0; i < m_Entries.Count; i++)
            {
                foreach (string form in NameForms(m_Entries[i].Key))
                {
                    if (wanted.Contains(form))
                    {
                        return i;
                    }
                }
            }
            return -1;
        }

        // The name as given, without extension, without folders, and without both.
        private static string[] NameForms(string name)
        {
            string file = name.Substring(name.LastIndexOf('/') + 1);
            return new string[] { name, StripExtension(name), file, StripExtension(file) };
        }

        private static string StripExtension(string name)
        {
            int dot = name.LastIndexOf('.');
            return dot > name.LastIndexOf('/') ? name.Substring(0, dot) : name;
        }

        private Object LoadEntry(int index, Type type)
        {
            string entry = m_Entries[index].Key;
            string key = entry + "|" + (type == null ? string.Empty : type.FullName);
            Object asset;
            if (m_Loaded.TryGetValue(key, out asset) && asset)
            {
                return asset;
            }
            asset = Assets.Create(StripExtension(entry.Substring(entry.LastIndexOf('/') + 1)), entry, m_Entries[index].Value, type);
            m_Loaded[key] = asset;
            return asset;
        }
    }

    public sealed class AssetBundleCreateRequest : AsyncOperation
    {
        private readonly AssetBundle m_AssetBundle;

        internal AssetBundleCreateRequest(AssetBundle bundle)
        {
            m_AssetBundle = bundle;
        }

        public AssetBundle assetBundle
        {
            get { return m_AssetBundle; }
        }
    }

    public class TextAsset : Object
    {
        private byte[] m_Bytes = new byte[0];

        internal TextAsset()
        {
        }

        internal TextAsset(string name, byte[] bytes)
        {
            this.name = name;
            m_Bytes = bytes;
        }

        public string text
        {
            get { return Decode(m_Bytes); }
        }

        public byte[] bytes
        {
            get { return m_Bytes; }
        }

        // UTF-8 (or the encoding its byte order mark names), without the mark.
        internal static string Decode(byte[] bytes)
        {
            using (StreamReader reader = new StreamReader(new MemoryStream(bytes), Encoding.UTF8, true))
            {
                return reader.ReadToEnd();
            }
        }
    }

    public static class Resources
    {
        private static readonly Dictionary<string, Object> s_Loaded = new Dictionary<string, Object>();
        private static readonly Dictionary<string, Object> s_Added = new Dictionary<string, Object>();

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        // Host API (not Unity's): puts an asset into the player's Resources, as a build would. A
        // GameObject becomes a prefab, out of the scene until it is instantiated; loading it as a
        // component type gives that component of it.
        public static void Add(string path, Object asset)
        {
            GameObject go = asset as GameObject;
            if (go != null)
            {
                go.m_IsAsset = true;
            }
            s_Added[path] = asset;
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            string key = path + "|" + systemTypeInstance.FullName;
            Object asset;
            if (s_Added.TryGetValue(path, out asset))
            {
                if (asset is GameObject && typeof(Component).IsAssignableFrom(systemTypeInstance))
                {
                    return ((GameObject)asset).GetComponent(systemTypeInstance);
                }
                return systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
            }
            if (s_Loaded.TryGetValue(key, out asset) && asset)
            {
                return asset;
            }
            string full = Path.Combine(Application.dataPath, "Resources", path);
            string folder = Path.GetDirectoryName(full);
            string file = null;
            if (Directory.Exists(folder))
            {
                string[] found = Directory.GetFiles(folder, Path.GetFileName(full) + ".*");
                file = found.Length > 0 ? found[0] : null;
            }
            string name = path.Substring(path.LastIndexOf('/') + 1);
            asset = Assets.Create(name, file ?? name, file == null ? null : File.ReadAllBytes(file), systemTypeInstance);
            s_Loaded[key] = asset;
            return asset;
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            return new AsyncOperation();
        }

        internal static void Reset()
        {
            s_Loaded.Clear();
            s_Added.Clear();
            AssetBundle.s_Live.Clear();
        }
    }

    internal static class Assets
    {
        private static readonly HashSet<string> s_TextExtensions = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            ".txt", ".xml", ".json", ".bytes", ".csv"
        };

        // The asset for an entry: a TextAsset for text (or when one is asked for), a blank
        // placeholder GameObject when a GameObject or any Object is asked, a blank object of another
        // engine asset type, else null.
        internal static Object Create(string name, string entry, byte[] content, Type type)
        {
            bool anyType = type == null || type == typeof(Object);
            if (content != null && (type == typeof(TextAsset) || (anyType && s_TextExtensions.Contains(Path.GetExtension(entry)))))
            {
                return new TextAsset(name, content);
            }
            if (anyType || type == typeof(GameObject))
            {
                return new GameObject(name, true);
            }
            if (content != null && type.Assembly == typeof(Object).Assembly && !typeof(Component).IsAssignableFrom(type) && type != typeof(TextAsset))
            {
                Object blank = (Object)Activator.CreateInstance(type, true);
                blank.name = name;
                return blank;
            }
            return null;
        }
    }
}
