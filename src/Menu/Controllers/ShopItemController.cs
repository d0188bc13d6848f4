/*
 * Hands a package purchase to PurchaseController and acts in its result callback. On success it
 * credits the coins, spawns the coin effect under the given transform and, once Firebase has
 * initialised, logs an analytics event. On failure it loads and shows an info popup carrying an
 * error text.
 */
using Controllers;
using DataServices;
using Firebase.Analytics;
using Infrastructure;
using JetBrains.Annotations;
using Models;
using Models.Constants;
using UnityEngine;
using Utilities;

namespace Menu.Controllers
{
    /// <summary>
    /// One coin package of the shop list; buys it the way the gameplay coin shop does.
    /// </summary>
    public class ShopItemController : ControllerBase
    {
        #region methods

        /// <summary>
        /// IsSingleView is false, so ShowView hides no other views when this one is shown, and
        /// PressBack's fallback never picks it.
        /// </summary>
        protected internal override bool IsSingleView { get; set; }

        protected internal override bool IsPopup { get; set; }

        /// <summary>
        /// Coins are paid only after the purchase reports success; the coin effect is parented
        /// under purchaseEffect.
        /// </summary>
        [UsedImplicitly]
        public void BuyPackage(PackageType packageType, int coinAmount, Transform purchaseEffect)
        {
            Singleton<PurchaseController>.Instance.BuyPackage(packageType, result =>
            {
                if (result)
                {
                    Singleton<CoinDataService>.Instance.IncreasePlayerCoin(coinAmount, "BuyPackage", true);
                    OblanixResource.GameObjects.CoinsEffect_async(coinEffect =>
                    {
                        // The effect prefab loads asynchronously; if it fails to load, nothing is
                        // spawned, but the coins have already been credited.
                        if (coinEffect) Instantiate(coinEffect, purchaseEffect);
                    });

                    // Analytics is skipped until Firebase has initialised; the coins and the
                    // effect do not depend on it.
                    if (Singleton<GameManager>.Instance.FirebaseInitialised)
                        FirebaseAnalytics.LogEvent("BuyPackage",
                            new Parameter("PackageType", packageType.ToString()),
                            new Parameter("PlayerCoin", Singleton<GameManager>.Instance.PlayerSaveData.PlayerCoin));
                }
                else
                {
                    OblanixResource.GameObjects.InfoPopup_async(popupGameObject =>
                    {
                        // A failed purchase credits nothing; the popup gets only a fixed error
                        // text as its data.
                        PopupController.Instance.ShowPopup(typeof(InfoPopupController), popupGameObject,
                            new PopupData { Data = "خطا در خرید" });
                    });
                }
            });
        }

        #endregion
    }
}
