/*
 * Keeps typed values under string keys. The constructor loads every file in the root's folder into
 * the cache. Get, Set, Contains and Clear work on the cache only, and nothing reaches disk until
 * Save. Remove with one argument also deletes the key's file, while the onlyCache forms leave
 * files in place, so a new instance with the same root loads them again.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace MelraRel.Utilities
{
    /// <summary>
    /// Key/value store held in a dictionary; each instance keeps its own cache, and Shared is one
    /// lazily built instance. Save keeps the entries as one file a key under ROOT_DIRECTORY and the
    /// root name in the app's data folder, where a new instance with the same root reads them.
    /// </summary>
    public sealed class StorageUtility
    {
        /// <summary>
        /// Built on first use of Shared, through the nested class's static initializer.
        /// </summary>
        private static class Nested
        {
            internal static readonly StorageUtility instance = new StorageUtility(SHARED_DIRECTORY);
        }

        private const string ROOT_DIRECTORY = "__AEData";
        private const string SHARED_DIRECTORY = "__Shared";

        private Dictionary<string, object> cache;
        private string secondaryDirectory;
        private string DeviceId { get { return DeviceUtility.DeviceId; } }

        public StorageUtility(string root)
        {
            cache = new Dictionary<string, object>();
            secondaryDirectory = root;
            if (Directory.Exists(Folder))
            {
                foreach (string file in Directory.GetFiles(Folder))
                {
                    // A file holds the value's type name on its first line and the value as JSON.
                    string[] lines = File.ReadAllText(file).Split('\n', 2);
                    // File names are escaped keys, so "a/b" is stored as "a%2Fb" and read back as
                    // "a/b".
                    cache[Uri.UnescapeDataString(Path.GetFileName(file))] = JsonSerializer.Deserialize(lines[1], Type.GetType(lines[0]));
                }
            }
        }

        private string Folder
        {
            // Local application data, then ROOT_DIRECTORY, then the root name; the base folder is
            // created if missing.
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), ROOT_DIRECTORY, secondaryDirectory); }
        }

        public static StorageUtility Shared
        {
            get
            {
                return Nested.instance;
            }
        }

        public bool Contains(string key)
        {
            if (cache.ContainsKey(key))
            {
                return true;
            }

            return false;
        }

        public string[] AllKeys { get { return cache.Keys.ToArray(); } }

        public T Get<T>(string key)
        {
            // A missing key gives default(T), null for string and 0 for int; the cast needs the
            // stored type to match, so a boxed int read as long throws InvalidCastException.
            object o = default(T);
            if (cache.ContainsKey(key))
            {
                o = (T)(cache[key]);
            }
            return (T)o;
        }

        public void Set<T>(string key, T value)
        {
            // Set changes only the cache; call Save to write it.
            if (!cache.ContainsKey(key))
            {
                cache[key] = value;
                return;
            }

            if (value == null)
            {
                if (cache[key] != null)
                {
                    cache[key] = value;
                }
            }
            else
            {
                if ((value.GetType().IsValueType || (value.GetType() == typeof(string))) && cache[key] == (object)value)
                {
                }
                else
                {
                    cache[key] = value;
                }
            }
        }

        public void Remove(string key)
        {
            try
            {
                // Nulling first makes Save(key) delete the file before the key leaves the cache;
                // any exception is swallowed.
                cache[key] = null;
                Save(key);
                cache.Remove(key);
            }
            catch (Exception)
            {
            }
        }

        public void Remove(string key, bool onlyCache)
        {
            try
            {
                cache.Remove(key);
            }
            catch (Exception)
            {
            }
        }

        public void Clear()
        {
            Clear(false);
        }

        public void Clear(bool onlyCache)
        {
            try
            {
                // Only memory is cleared; saved files stay and are loaded by the next instance
                // with this root.
                cache.Clear();
            }
            catch (Exception)
            {
            }
        }

        public void Save()
        {
            foreach (string key in AllKeys)
            {
                Save(key);
            }
        }

        /// <summary>
        /// Writes the key's entry, or removes its file when the entry is null or gone.
        /// </summary>
        public void Save(string key)
        {
            string file = Path.Combine(Folder, Uri.EscapeDataString(key));
            object value;
            if (cache.TryGetValue(key, out value) && value != null)
            {
                Directory.CreateDirectory(Folder);
                // Writes the type's assembly-qualified name and the JSON on two lines, which the
                // constructor splits and parses back.
                File.WriteAllText(file, value.GetType().AssemblyQualifiedName + "\n" + JsonSerializer.Serialize(value, value.GetType()));
            }
            else if (Directory.Exists(Folder))
            {
                File.Delete(file);
            }
        }
    }
}
