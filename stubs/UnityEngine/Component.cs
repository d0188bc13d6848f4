// Stand-in for the Unity engine (Component, Behaviour, MonoBehaviour, coroutines): parts of a GameObject.
using System;
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject _gameObject;
        internal bool _awoken;

        public GameObject gameObject => _gameObject;

        public Transform transform => _gameObject?.transform;

        public override string name
        {
            get => _gameObject?.name;
            set => _gameObject.name = value;
        }

        public T GetComponent<T>() => _gameObject.GetComponent<T>();

        public T GetComponentInChildren<T>() => _gameObject.GetComponentInChildren<T>();

        public T GetComponentInChildren<T>(bool includeInactive) => _gameObject.GetComponentInChildren<T>(includeInactive);

        public T[] GetComponentsInChildren<T>() => _gameObject.GetComponentsInChildren<T>();

        public T[] GetComponentsInChildren<T>(bool includeInactive) => _gameObject.GetComponentsInChildren<T>(includeInactive);

        public T GetComponentInParent<T>() => _gameObject.GetComponentInParent<T>();
    }

    public class Behaviour : Component
    {
        [SerializeField] private bool m_Enabled = true;
        /// <summary>OnEnable was called and OnDisable not yet: enabled and active in hierarchy.</summary>
        internal bool _onEnabled;

        public bool enabled
        {
            get => m_Enabled;
            set
            {
                if (m_Enabled == value)
                {
                    return;
                }
                m_Enabled = value;
                if (_destroyed || !gameObject.activeInHierarchy)
                {
                    return;
                }
                if (value)
                {
                    Lifecycle.Activate(this);
                }
                else
                {
                    Lifecycle.Deactivate(this, false);
                }
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool _started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError($"Coroutine couldn't be started because the the game object '{name}' is inactive!");
                return null;
            }
            var co = new Coroutine(this, routine);
            Lifecycle.Coroutines.Add(co);
            co.Advance();
            return co;
        }

        /// <summary>Finds the method by name; one that returns no IEnumerator is simply called.</summary>
        public Coroutine StartCoroutine(string methodName)
        {
            var result = Lifecycle.Call(this, methodName);
            return result is IEnumerator routine ? StartCoroutine(routine) : null;
        }

        /// <summary>
        /// Internal in this stub, unlike Unity, where StopAllCoroutines is public; here it only
        /// marks each coroutine owned by this behaviour as done, and EngineLoop.Step drops done
        /// coroutines at the start of the next frame.
        /// </summary>
        internal void StopAllCoroutines()
        {
            Lifecycle.Coroutines.ForEach(c => c._done |= ReferenceEquals(c._owner, this));
        }
    }

    public class YieldInstruction
    {
    }

    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float _seconds;

        public WaitForSeconds(float seconds)
        {
            _seconds = seconds;
        }
    }

    /// <summary>A running routine: a stack of nested IEnumerators and what the top one waits for.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour _owner;
        private readonly System.Collections.Generic.Stack<IEnumerator> _stack = new System.Collections.Generic.Stack<IEnumerator>();
        private object _wait;
        private int _frame;
        private double _until;
        internal bool _done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            _owner = owner;
            _stack.Push(routine);
        }

        internal bool Ready
        {
            get
            {
                if (_done || Time.frameCount <= _frame)
                {
                    return false;
                }
                switch (_wait)
                {
                    case WaitForSeconds _:
                        // The wait is measured in game time that grows by EngineLoop.FixedStep
                        // each frame, unlike Unity, where time advances by each frame's real,
                        // scaled duration; the 1e-6 slack lets a wait of exactly three steps of
                        // 1/30 s end on the third frame despite rounding.
                        return Time._time + 1e-6 >= _until;
                    case Coroutine c:
                        return c._done;
                    case AsyncOperation op:
                        return op.isDone;
                    default:
                        return true;
                }
            }
        }

        internal void Advance()
        {
            while (!_done)
            {
                var top = _stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.Report(e);
                    _done = true;
                    return;
                }
                if (!more)
                {
                    _stack.Pop();
                    _done |= _stack.Count == 0;
                    continue;
                }
                if (top.Current is IEnumerator nested)
                {
                    _stack.Push(nested);
                    continue;
                }
                _wait = top.Current;
                _frame = EngineLoop.InFrame ? Time.frameCount : Time.frameCount - 1;
                _until = _wait is WaitForSeconds w ? Time._time + w._seconds : 0;
                return;
            }
        }
    }
}
