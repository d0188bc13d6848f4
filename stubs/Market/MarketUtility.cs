// Stands in for the app-store billing SDK: a purchase is not paid unless a test says so.
using System;
using UnityEngine;

namespace Infrastructures
{
    public static class MarketUtility
    {
        private static bool _pays;

        /// <summary>For tests only: later purchases pay (true) or fail (false).</summary>
        public static void PayForTests(bool pays)
        {
            _pays = pays;
        }

        public static void BeginPurchase(string sku, Action onSuccess, Action onFailed, Action onCancel)
        {
            Debug.Log("Market: " + sku + (_pays ? " paid" : " not paid"));
            if (_pays)
                onSuccess();
            else
                onFailed();
        }
    }
}
