using UnityEngine;

namespace GameplayScripts
{
    /// <summary>
    /// One grid of a table size. Its cells are its CrossWordCell children.
    /// </summary>
    public class CrossWord : MonoBehaviour
    {
        [SerializeField] private int _capacity;

        public int Capacity
        {
            get => _capacity;
            set => _capacity = value;
        }
    }
}
