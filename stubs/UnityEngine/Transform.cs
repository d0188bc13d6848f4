// Stand-in for the Unity engine (UnityEngine.Transform): the parent/child tree and the local scale.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal Transform _parent;
        internal readonly List<Transform> _children = new List<Transform>();
        [SerializeField] private Vector3 m_LocalScale = Vector3.one;

        internal Transform()
        {
        }

        public Transform parent
        {
            get => _parent;
            set => SetParent(value);
        }

        public Transform root => _parent == null ? this : _parent.root;

        public int childCount => _children.Count;

        public Vector3 localScale
        {
            get => m_LocalScale;
            set => m_LocalScale = value;
        }

        public void SetParent(Transform p)
        {
            if (ReferenceEquals(p, _parent))
            {
                return;
            }
            var was = gameObject.activeInHierarchy;
            Attach(p);
            if (was != gameObject.activeInHierarchy)
            {
                Lifecycle.Propagate(gameObject, !was);
            }
        }

        /// <summary>Moves this under p without any lifecycle call.</summary>
        internal void Attach(Transform p)
        {
            _parent?._children.Remove(this);
            _parent = p;
            p?._children.Add(this);
        }
    }
}
