using UnityEngine;

namespace Infrastructures
{
    /// <summary>
    /// Holds the market's package data set for the whole game. A data set set in the inspector
    /// takes priority; the "Packages" resource is loaded only when none is set.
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
            if (!_packageDataSet)
                _packageDataSet = Resources.Load<PackageDataSet>("Packages");
        }
    }
}
