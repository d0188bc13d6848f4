// Stand-in for the Unity engine (Input, KeyCode, Physics2D, Camera.main's ray): reports the taps, keys and pointer events the start delivers.
namespace UnityEngine
{
    public static class Input
    {
        private static Transform _next;
        private static Transform _current;
        private static GameObject _pressed;
        private static KeyCode? _nextKey;
        private static KeyCode? _currentKey;

        public static Vector3 mousePosition => Vector3.zero;

        public static bool GetMouseButtonDown(int button) => button == 0 && _current != null;

        public static bool GetKeyDown(KeyCode key) => _currentKey == key;

        /// <summary>During the next frame GetKeyDown(key) is true.</summary>
        public static void PressKey(KeyCode key) => _nextKey = key;

        /// <summary>During the next frame GetMouseButtonDown(0) is true and Physics2D.Raycast hits target.</summary>
        public static void Tap(Transform target) => _next = target;

        /// <summary>Sends OnMouseDown to the object's behaviours and remembers it for PointerUp.</summary>
        public static void PointerDown(GameObject g)
        {
            _pressed = g;
            Send(g, "OnMouseDown");
        }

        public static void PointerEnter(GameObject g) => Send(g, "OnMouseEnter");

        /// <summary>Sends OnMouseUp to the object last pressed.</summary>
        public static void PointerUp()
        {
            var g = _pressed;
            _pressed = null;
            Send(g, "OnMouseUp");
        }

        private static void Send(GameObject g, string message)
        {
            if (g && g.activeInHierarchy)
            {
                foreach (var mb in g.GetComponents<MonoBehaviour>())
                {
                    Lifecycle.Call(mb, message);
                }
            }
        }

        internal static Transform Tapped => _current;

        internal static void BeginFrame()
        {
            _current = _next;
            _next = null;
            _currentKey = _nextKey;
            _nextKey = null;
        }

        internal static void EndFrame()
        {
            _current = null;
            _currentKey = null;
        }

        internal static void Reset()
        {
            _next = _current = null;
            _nextKey = _currentKey = null;
            _pressed = null;
        }
    }

    public enum KeyCode
    {
        Escape
    }

    public static class Physics2D
    {
        /// <summary>Hits the transform tapped this frame, if any.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance) =>
            new RaycastHit2D { _transform = Input.Tapped && Input.Tapped.gameObject.activeInHierarchy ? Input.Tapped : null };
    }

    public struct RaycastHit2D
    {
        internal Transform _transform;

        public Transform transform => _transform;

        public static implicit operator bool(RaycastHit2D hit) => hit._transform;
    }

    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;
    }

    public class Camera : Behaviour
    {
        private static Camera _hidden;

        /// <summary>The first active camera, else one kept outside the scene.</summary>
        public static Camera main
        {
            get
            {
                var camera = Object.FindObjectOfType<Camera>();
                if (!camera && !_hidden)
                {
                    Lifecycle.BuildingPrefab++;
                    _hidden = new GameObject("Main Camera").AddComponent<Camera>();
                    Lifecycle.BuildingPrefab--;
                }
                return camera ? camera : _hidden;
            }
        }

        public Ray ScreenPointToRay(Vector3 pos) => new Ray { origin = pos, direction = new Vector3(0, 0, 1) };
    }
}
