using UnityEngine;

namespace Infrastructures
{
    /// <summary>
    /// Holds the market's package data set, set in the inspector, for the whole game.
    /// </summary>
    public class InitMarketBehavior : MonoBehaviour
    {
        [SerializeField] private PackageDataSet _packageDataSet;

        public static InitMarketBehavior Instance { get; private set; }

        public PackageDataSet PackageDataSet { get => _packageDataSet; set => _packageDataSet = value; }

        private void Awake()
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
    }
}
