// Stand-in for the Unity engine (UnityEngine.SceneManagement): scenes are builders registered by the start.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        private static readonly Dictionary<string, Action> Builders = new Dictionary<string, Action>();
        private static readonly List<(string, AsyncOperation)> Pending = new List<(string, AsyncOperation)>();
        private static Scene _active;

        /// <summary>LoadScene(name) destroys the scene's roots (not DontDestroyOnLoad ones) and calls build.</summary>
        public static void RegisterScene(string name, Action build) => Builders[name] = build;

        public static Scene GetActiveScene() => _active;

        /// <summary>At once. Objects the builder creates get Awake/OnEnable when it returns, as in a scene load.</summary>
        public static void LoadScene(string sceneName)
        {
            if (!Builders.TryGetValue(sceneName, out var build))
            {
                Debug.LogError($"Scene '{sceneName}' couldn't be loaded because it has not been registered.");
                return;
            }
            foreach (var go in Lifecycle.Objects.ToArray())
            {
                if (go && go.transform.parent == null && !go._dontDestroy && !go._inPrefab)
                {
                    Object.Destroy(go);
                }
            }
            _active = new Scene { name = sceneName };
            Lifecycle.Loading++;
            try
            {
                build();
            }
            finally
            {
                Lifecycle.Loading--;
            }
            foreach (var go in Lifecycle.Objects.ToArray())
            {
                if (go.activeInHierarchy && go.transform.parent == null)
                {
                    Lifecycle.Propagate(go, true);
                }
            }
        }

        /// <summary>The switch happens at the start of the next frame; then the operation is done.</summary>
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            if (!Builders.ContainsKey(sceneName))
            {
                Debug.LogError($"Scene '{sceneName}' couldn't be loaded because it has not been registered.");
                return null;
            }
            var op = new AsyncOperation();
            Pending.Add((sceneName, op));
            return op;
        }

        internal static void LoadPending()
        {
            var pending = Pending.ToArray();
            Pending.Clear();
            foreach (var (name, op) in pending)
            {
                LoadScene(name);
                op.isDone = true;
            }
        }

        internal static void Reset()
        {
            Builders.Clear();
            Pending.Clear();
            _active = default;
        }
    }
}
