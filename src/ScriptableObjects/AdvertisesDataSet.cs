using System.Collections.Generic;
using Models;
using UnityEngine;

namespace ScriptableObjects
{
    /// <summary>
    /// The ad providers' app keys and every ad unit, loaded from the "Advertises" resource.
    /// </summary>
    public class AdvertisesDataSet : ScriptableObject
    {
        public List<AdvertiseProviderKey> AdvertiseProviderKeys = new();

        public List<StatisticAdvertise> AdvertiseProviders = new();
    }
}
