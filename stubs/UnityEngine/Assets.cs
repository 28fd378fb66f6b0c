// Stand-in for Unity's assets and platform services: Resources (prefabs that the host registers,
// blank placeholders for art and sound), Application paths, WWW over the unpacked apk/ folder,
// JsonUtility through Newtonsoft.Json, and Debug.Log to stderr.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    public class Texture : Object { }

    public class Sprite : Object { }

    public class AudioClip : Object { }

    public static class Resources
    {
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        /// <summary>Registers a prefab by path; it leaves the scene and is only cloned from then on.</summary>
        public static void Register(string path, GameObject prefab)
        {
            prefab.asset = true;
            assets[path] = prefab;
        }

        public static Object Load(string path)
        {
            if (assets.TryGetValue(path, out var found)) return found;
            if (path.StartsWith("Sounds/")) return Load<AudioClip>(path);
            if (path.StartsWith("Sprites/Mask/")) return Load<Texture>(path);
            return path.StartsWith("Sprites/") ? Load<Sprite>(path) : null;
        }

        public static T Load<T>(string path) where T : Object
        {
            if (assets.TryGetValue(path, out var found)) return found as T;
            if (typeof(T) == typeof(GameObject) || typeof(Component).IsAssignableFrom(typeof(T))) return null;
            var blank = (T)Activator.CreateInstance(typeof(T));
            blank.name = path;
            return blank;
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            return assets.Where(a => a.Key.StartsWith(path + "/") && a.Value is T).Select(a => (T)a.Value).ToArray();
        }
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaCarrierDataNetwork,
        ReachableViaLocalAreaNetwork
    }

    public static class Application
    {
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;

        /// <summary>As Unity's Linux player: under the user's home.</summary>
        public static string persistentDataPath
        {
            get { return Path.Combine(Environment.GetEnvironmentVariable("HOME") ?? ".", ".config", "unity3d", "DefaultCompany", "Game"); }
        }

        /// <summary>The unpacked APK beside the program.</summary>
        public static string dataPath
        {
            get { return Path.Combine(AppContext.BaseDirectory, "apk"); }
        }
    }

    /// <summary>Reads jar:file://APK!/assets/FILE from the unpacked APK at once.</summary>
    public class WWW : IDisposable
    {
        public readonly byte[] bytes;

        public WWW(string url)
        {
            var parts = url.Substring("jar:file://".Length).Split("!/");
            bytes = File.ReadAllBytes(Path.Combine(parts[0], parts[1]));
        }

        public bool isDone
        {
            get { return true; }
        }

        public string text
        {
            get { return new UTF8Encoding(false).GetString(bytes); }
        }

        /// <summary>The file is read whole at once, so nothing is left to release.</summary>
        public void Dispose()
        {
        }
    }

    public static class JsonUtility
    {
        class Fields : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type objectType)
            {
                return objectType.GetFields(BindingFlags.Instance | BindingFlags.Public).Where(f => !f.IsNotSerialized && Serialized(f.FieldType)).Cast<MemberInfo>().ToList();
            }

            /// <summary>As Unity: a class without [Serializable], or an array of one, is skipped.</summary>
            static bool Serialized(Type t)
            {
                if (t.IsArray) t = t.GetElementType();
                return !t.IsClass || t.IsSerializable;
            }

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                var p = base.CreateProperty(member, memberSerialization);
                p.Readable = p.Writable = true;
                return p;
            }
        }

        static readonly JsonSerializerSettings settings = new JsonSerializerSettings
        {
            ContractResolver = new Fields(),
            ObjectCreationHandling = ObjectCreationHandling.Replace
        };

        public static string ToJson(object obj, bool prettyPrint)
        {
            return JsonConvert.SerializeObject(obj, prettyPrint ? Formatting.Indented : Formatting.None, settings);
        }

        public static T FromJson<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json, settings);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.Error.WriteLine(message);
        }
    }
}
