// Stand-in for the Unity engine (the player loop, Time, and the lifecycle messages): runs frames of a fixed step.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>Runtime control for the start, the tests and the DOTween stand-in.</summary>
    public static class EngineLoop
    {
        /// <summary>Seconds of game time per frame.</summary>
        public static float FixedStep { get; set; } = 1f / 30f;

        /// <summary>Set by Application.Quit.</summary>
        public static bool QuitRequested { get; set; }

        /// <summary>Raised every frame after Update and the coroutines, before Time advances.</summary>
        public static event Action FrameUpdated;

        /// <summary>Inside Step; a yield made between frames resumes in the next frame.</summary>
        internal static bool InFrame { get; private set; }

        /// <summary>One frame: pending scene loads, Start, Update, coroutines, FrameUpdated, then Time advances.</summary>
        public static void Step()
        {
            InFrame = true;
            Lifecycle.Objects.RemoveAll(o => o._destroyed);
            Lifecycle.Behaviours.RemoveAll(b => b._destroyed);
            Lifecycle.Coroutines.RemoveAll(c => c._done);
            Input.BeginFrame();
            SceneManager.LoadPending();
            var behaviours = Lifecycle.Behaviours.ToArray();
            foreach (var mb in behaviours)
            {
                if (mb._onEnabled && !mb._started)
                {
                    mb._started = true;
                    if (Lifecycle.Call(mb, "Start") is IEnumerator routine && mb._onEnabled)
                    {
                        mb.StartCoroutine(routine);
                    }
                }
            }
            foreach (var mb in behaviours)
            {
                if (mb._onEnabled && mb._started)
                {
                    Lifecycle.Call(mb, "Update");
                }
            }
            foreach (var co in Lifecycle.Coroutines.ToArray())
            {
                if (co.Ready)
                {
                    co.Advance();
                }
            }
            foreach (var handler in FrameUpdated?.GetInvocationList() ?? Array.Empty<Delegate>())
            {
                try
                {
                    ((Action) handler)();
                }
                catch (Exception e)
                {
                    Debug.Report(e);
                }
            }
            Input.EndFrame();
            InFrame = false;
            Time.frameCount++;
            Time._time += FixedStep;
        }

        /// <summary>Steps frames until the given game time has passed.</summary>
        public static void Advance(float seconds)
        {
            var end = Time._time + seconds - 1e-6;
            while (Time._time < end)
            {
                Step();
            }
        }

        /// <summary>Destroys every object and clears Time, input, Random, and the scene/prefab registrations.</summary>
        public static void Reset()
        {
            foreach (var go in Lifecycle.Objects.ToArray())
            {
                if (go && go.transform.parent == null)
                {
                    Object.Destroy(go);
                }
            }
            Lifecycle.Objects.Clear();
            Lifecycle.Behaviours.Clear();
            Lifecycle.Coroutines.Clear();
            Time.frameCount = 0;
            Time._time = 0;
            Random.Reset();
            Input.Reset();
            SceneManager.Reset();
            Resources.Reset();
            Application.OpenedURLs.Clear();
            QuitRequested = false;
        }
    }

    public static class Time
    {
        internal static double _time;

        public static float deltaTime => EngineLoop.FixedStep;

        public static int frameCount { get; internal set; }
    }

    /// <summary>Calls the lifecycle messages by reflection, as Unity does (private ones too, base types walked).</summary>
    internal static class Lifecycle
    {
        internal static readonly List<GameObject> Objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> Behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> Coroutines = new List<Coroutine>();
        internal static int BuildingPrefab;
        /// <summary>A scene builder is running: Awake/OnEnable wait until it returns, as in a scene load.</summary>
        internal static int Loading;
        private static readonly Dictionary<(Type, string), MethodInfo> Methods = new Dictionary<(Type, string), MethodInfo>();

        internal static object Call(object target, string method)
        {
            var key = (target.GetType(), method);
            if (!Methods.TryGetValue(key, out var m))
            {
                for (var t = key.Item1; m == null && t != null; t = t.BaseType)
                {
                    m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                }
                Methods[key] = m;
            }
            try
            {
                return m?.Invoke(target, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.Report(e.InnerException);
                return null;
            }
        }

        /// <summary>Awake once, then OnEnable if enabled; for a component on an object that became active.</summary>
        internal static void Activate(Component c)
        {
            if (Loading > 0)
            {
                return;
            }
            if (!c._awoken)
            {
                c._awoken = true;
                Call(c, "Awake");
            }
            if (c is Behaviour b && b.enabled && !b._onEnabled && !b._destroyed && b.gameObject.activeInHierarchy)
            {
                b._onEnabled = true;
                Call(b, "OnEnable");
            }
        }

        /// <summary>OnDisable if enabled; a deactivated object's coroutines stop too (a disabled behaviour's do not, as in Unity).</summary>
        internal static void Deactivate(Component c, bool stopCoroutines)
        {
            if (stopCoroutines && c is MonoBehaviour mb)
            {
                mb.StopAllCoroutines();
            }
            if (c is Behaviour b && b._onEnabled)
            {
                b._onEnabled = false;
                Call(b, "OnDisable");
            }
        }

        /// <summary>The object's active-in-hierarchy state changed: tell its components and its active children.</summary>
        internal static void Propagate(GameObject go, bool active)
        {
            foreach (var c in go._components.ToArray())
            {
                if (active)
                {
                    if (!go.activeInHierarchy)
                    {
                        return;
                    }
                    Activate(c);
                }
                else
                {
                    Deactivate(c, true);
                }
            }
            foreach (var child in go.transform._children.ToArray())
            {
                if (child.gameObject._activeSelf)
                {
                    Propagate(child.gameObject, active);
                }
            }
        }

        internal static void Destroy(Object obj)
        {
            if (!obj)
            {
                return;
            }
            switch (obj)
            {
                case GameObject go:
                    if (go.activeInHierarchy)
                    {
                        Propagate(go, false);
                    }
                    go.transform.Attach(null);
                    DestroyTree(go);
                    break;
                case Transform _:
                    Debug.LogError("Destroying the transform component is not permitted.");
                    break;
                case Component c:
                    Deactivate(c, true);
                    DestroyComponent(c);
                    c.gameObject._components.Remove(c);
                    break;
                default:
                    obj._destroyed = true;
                    break;
            }
        }

        private static void DestroyTree(GameObject go)
        {
            foreach (var c in go._components.ToArray())
            {
                DestroyComponent(c);
            }
            go._destroyed = true;
            foreach (var child in go.transform._children.ToArray())
            {
                DestroyTree(child.gameObject);
            }
        }

        private static void DestroyComponent(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                mb.StopAllCoroutines();
            }
            if (c._awoken)
            {
                Call(c, "OnDestroy");
            }
            c._destroyed = true;
        }
    }
}
