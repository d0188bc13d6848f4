// Stand-in for the Unity engine (UnityEngine.GameObject): components, active state and a Transform.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> _components = new List<Component>();
        internal bool _activeSelf = true;
        internal bool _dontDestroy;
        /// <summary>Built by a prefab factory: a template outside the scene, never active.</summary>
        internal readonly bool _inPrefab;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            _inPrefab = Lifecycle.BuildingPrefab > 0;
            transform = new Transform();
            Attach(transform);
            Lifecycle.Objects.Add(this);
        }

        public Transform transform { get; }

        public bool activeSelf => _activeSelf;

        public bool activeInHierarchy => TreeActive && !_inPrefab;

        /// <summary>Active along the parent chain, prefab or not (used by component searches).</summary>
        internal bool TreeActive => !_destroyed && _activeSelf && (transform._parent == null || transform._parent.gameObject.TreeActive);

        public void SetActive(bool value)
        {
            // A destroyed object silently ignores SetActive in this stub, whereas Unity throws a
            // MissingReferenceException when a destroyed GameObject is used.
            if (_destroyed || value == _activeSelf)
            {
                return;
            }
            var was = activeInHierarchy;
            _activeSelf = value;
            if (was != activeInHierarchy)
            {
                Lifecycle.Propagate(this, !was);
            }
        }

        internal void Attach(Component c)
        {
            c._gameObject = this;
            _components.Add(c);
            if (c is MonoBehaviour mb)
            {
                Lifecycle.Behaviours.Add(mb);
            }
        }

        public T AddComponent<T>() where T : Component => (T) AddComponent(typeof(T));

        public Component AddComponent(Type componentType)
        {
            var c = (Component) Activator.CreateInstance(componentType, true);
            Attach(c);
            if (activeInHierarchy)
            {
                Lifecycle.Activate(c);
            }
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (var c in _components)
            {
                // Destroyed components are skipped at once here; in Unity, Destroy takes effect at
                // the end of the frame, so GetComponent can still return the component until then.
                if (c is T t && !c._destroyed)
                {
                    return t;
                }
            }
            return default;
        }

        public T[] GetComponents<T>() => _components.FindAll(c => c is T && !c._destroyed).ConvertAll(c => (T) (object) c).ToArray();

        public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            var all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default;
        }

        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var found = new List<T>();
            Collect(this, includeInactive, found);
            return found.ToArray();
        }

        private static void Collect<T>(GameObject go, bool includeInactive, List<T> found)
        {
            if (!includeInactive && !go.TreeActive)
            {
                return;
            }
            found.AddRange(go.GetComponents<T>());
            foreach (var child in go.transform._children)
            {
                Collect(child.gameObject, includeInactive, found);
            }
        }

        public T GetComponentInParent<T>()
        {
            for (var t = transform; t != null; t = t._parent)
            {
                var c = t.gameObject.GetComponent<T>();
                if (c != null && t.gameObject.TreeActive)
                {
                    return c;
                }
            }
            return default;
        }
    }
}
