using UnityEngine;

namespace Utilities
{
    /// <summary>
    /// One live instance per type: the one found in the scene, else a new GameObject named after
    /// the type, kept across scene loads. Subclasses keep their own Awake and Start.
    /// </summary>
    public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        #region fields

        private static T _instance;

        #endregion

        #region properties

        public static T Instance
        {
            get
            {
                if (_instance)
                {
                    return _instance;
                }

                _instance = FindObjectOfType<T>();
                if (!_instance)
                {
                    var owner = new GameObject(typeof(T).Name);
                    DontDestroyOnLoad(owner);
                    _instance = owner.AddComponent<T>();
                }

                return _instance;
            }
        }

        #endregion
    }
}
