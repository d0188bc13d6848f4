using System.Collections.Generic;
using Models;
using UnityEngine;

namespace Infrastructures
{
    /// <summary>
    /// The market packages, loaded from the "Packages" resource.
    /// </summary>
    public class PackageDataSet : ScriptableObject
    {
        public List<Package> Packages = new();
    }
}
