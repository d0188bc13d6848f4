// Stand-in for the Unity engine (UnityEngine.Resources): registered prefabs, ScriptableObjects from JSON files, blank art.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
    public static class Resources
    {
        private static readonly Dictionary<string, Func<GameObject>> Prefabs = new Dictionary<string, Func<GameObject>>();
        private static readonly Dictionary<(Type, string), Object> Loaded = new Dictionary<(Type, string), Object>();
        private static readonly Type[] Art =
        {
            typeof(Sprite), typeof(AudioClip), typeof(Font), typeof(Material), typeof(Shader), typeof(Animation),
            typeof(RuntimeAnimatorController), typeof(Texture2D), typeof(Texture)
        };

        /// <summary>Folder of the ScriptableObject JSON files, {DataFolder}/{path}.json.</summary>
        public static string DataFolder { get; set; } = Path.Combine(AppContext.BaseDirectory, "Resources");

        /// <summary>Load&lt;GameObject&gt;(path) calls the factory once and keeps its result as a template outside the scene.</summary>
        public static void RegisterPrefab(string path, Func<GameObject> factory)
        {
            Prefabs[path] = factory;
            Loaded.Remove((typeof(GameObject), path));
        }

        public static T Load<T>(string path) where T : Object => (T) Load(path, typeof(T));

        private static Object Load(string path, Type type)
        {
            if (Loaded.TryGetValue((type, path), out var cached) && cached)
            {
                return cached;
            }
            Object result = null;
            if (Prefabs.TryGetValue(path, out var factory) && (type == typeof(GameObject) || type == typeof(Object)))
            {
                Lifecycle.BuildingPrefab++;
                try
                {
                    result = factory();
                }
                finally
                {
                    Lifecycle.BuildingPrefab--;
                }
                result.name = Path.GetFileName(path);
            }
            else if (typeof(ScriptableObject).IsAssignableFrom(type))
            {
                var file = Path.Combine(DataFolder, path + ".json");
                if (File.Exists(file))
                {
                    result = ScriptableObject.CreateInstance(type);
                    result.name = Path.GetFileName(path);
                    JsonConvert.PopulateObject(File.ReadAllText(file), result);
                }
            }
            else if (Array.IndexOf(Art, type) >= 0)
            {
                if (type == typeof(Animation))
                {
                    Lifecycle.BuildingPrefab++;
                    result = new GameObject(path).AddComponent<Animation>();
                    Lifecycle.BuildingPrefab--;
                }
                else
                {
                    result = type == typeof(Texture2D) || type == typeof(Texture) ? new Texture2D(1, 1) : (Object) Activator.CreateInstance(type, true);
                    result.name = path;
                }
            }
            if (result)
            {
                Loaded[(type, path)] = result;
            }
            return result;
        }

        internal static void Reset()
        {
            Prefabs.Clear();
            Loaded.Clear();
        }
    }
}
