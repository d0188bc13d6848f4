/*
 * Starts store purchases by package type. It looks up each package's Sku in the data set loaded by
 * InitMarketBehavior and turns the purchase result into a true or false callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Infrastructures;
using Models;
using Constants = Models.Constants;
using UnityEngine;
using UnityEngine.Events;
using Utilities;

namespace Controllers
{
    public class PurchaseController : Singleton<PurchaseController>
    {
        private List<Package> _packages = new();

        private void Start()
        {
            // Packages stay an empty list when no data set is assigned.
            if (InitMarketBehavior.Instance.PackageDataSet)
            {
                _packages = InitMarketBehavior.Instance.PackageDataSet.Packages;
            }
        }
        
        public void BuyPackage(Constants.PackageType packageType, Action<bool> isSucceed)
        {
            var package = _packages.FirstOrDefault(x => x.PackageType == packageType);
            // An unknown package type starts no purchase, and the callback is never invoked.
            if (package != null)
                MarketUtility.BeginPurchase(package.Sku, () => { isSucceed(true); }, () => { isSucceed(false); }, null);
        }
    }
}
