// Stand-in for the Unity engine (UnityEngine.Transform): the parent/child tree with local position and scale (no rotation).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform _parent;
        internal readonly List<Transform> _children = new List<Transform>();
        [SerializeField] private Vector3 m_LocalPosition;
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

        public Vector3 localPosition
        {
            get => m_LocalPosition;
            set => m_LocalPosition = value;
        }

        public Vector3 localScale
        {
            get => m_LocalScale;
            set => m_LocalScale = value;
        }

        /// <summary>World position: the parents' local positions added up (scale and rotation ignored).</summary>
        public Vector3 position
        {
            get => _parent == null ? m_LocalPosition : _parent.position + m_LocalPosition;
            set => m_LocalPosition = _parent == null ? value : value - _parent.position;
        }

        public void SetParent(Transform p) => SetParent(p, true);

        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (ReferenceEquals(p, _parent))
            {
                return;
            }
            var pos = position;
            var was = gameObject.activeInHierarchy;
            Attach(p);
            if (worldPositionStays)
            {
                position = pos;
            }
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

        public Transform GetChild(int index) => _children[index];

        /// <summary>Finds a child by name, or a descendant by a path "a/b"; inactive ones too.</summary>
        public Transform Find(string n)
        {
            var current = this;
            foreach (var part in n.Split('/'))
            {
                current = current._children.Find(c => c.name == part);
                if (current == null)
                {
                    return null;
                }
            }
            return current;
        }

        /// <summary>Enumerates a copy, so children may be destroyed or moved meanwhile.</summary>
        public IEnumerator GetEnumerator() => _children.ToArray().GetEnumerator();
    }
}
