/*
 * Handles buying a chest package. BuyChest hands the package type to PurchaseController and does
 * all its work in the result callback. On success it stores the chest level, saves progress, plays
 * the optional purchase animation, asks ShopBindingViewModel to refresh and logs a Firebase
 * Analytics event. On failure it loads an info popup carrying a fixed error text.
 */
using Contracts;
using Controllers;
using Firebase.Analytics;
using Infrastructure;
using JetBrains.Annotations;
using Messaging.Hub.Providers;
using Models.Constants;
using Models;
using DataServices;
using Menu.ViewModels;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Utilities;
using System;

namespace Menu.Controllers
{
    public class ShopChestItemController : ControllerBase
    {
        #region methods

        protected internal override bool IsSingleView { get; set; }

        protected internal override bool IsPopup { get; set; }

        [UsedImplicitly]
        public void BuyChest(PackageType packageType, int level, Animator purchaseEffect)
        {
            // Everything below runs inside the purchase callback, so these effects happen when
            // PurchaseController reports a result, not when BuyChest returns.
            Singleton<PurchaseController>.Instance.BuyPackage(packageType, result =>
            {
                if (result)
                {
                    // ChestLevel is set before the refresh message. ShopChestItemModel marks every
                    // chest whose Level is at or below ChestLevel as purchased, so the rebuilt
                    // shop shows this chest and all lower ones as bought.
                    Singleton<GameManager>.Instance.PlayerSaveData.ChestLevel = level;
                    Singleton<GameDataService>.Instance.SaveProgress();

                    // Unity's bool conversion skips an Animator that was not passed or has been
                    // destroyed.
                    if (purchaseEffect)
                    {
                        purchaseEffect.SetTrigger("Purchase");
                    }

                    var eventData = new MessageData<string, string> { Command = "RefreshShop", Message = string.Empty };
                    SimpleMessaging.Instance.SendMessage(eventData, nameof(ShopBindingViewModel));

                    var currentChapterNumber = Singleton<GameManager>.Instance.SelectedChapterNumber;
                    var currentLevelNumber = Singleton<GameManager>.Instance.SelectedLevelNumber;

                    // These are fallbacks for the analytics values only. A chapter of 0 or less
                    // becomes the last solved chapter, and a negative level becomes that chapter's
                    // last solved level. For example, chapter 0 with level 3 becomes the last
                    // solved chapter with level 3 kept.
                    if (currentChapterNumber <= 0)
                        currentChapterNumber = Singleton<GameDataService>.Instance.GetLastSolvedChapterNumber();


                    if (currentLevelNumber < 0)
                        currentLevelNumber = Singleton<GameDataService>.Instance.GetLastSolvedLevelNumber(currentChapterNumber);

                    // Analytics failures are caught and logged, so they cannot interrupt the
                    // purchase steps already done above. The event is only sent when GameManager
                    // reports Firebase as initialised.
                    try
                    {
                        if (Singleton<GameManager>.Instance.FirebaseInitialised)
                            FirebaseAnalytics.LogEvent("BuyPackage",
                                new Parameter("Chapter", currentChapterNumber),
                                new Parameter("Level", currentLevelNumber),
                                new Parameter("PackageType", packageType.ToString()),
                                new Parameter("PlayerCoin", Singleton<GameManager>.Instance.PlayerSaveData.PlayerCoin));
                    }
                    catch (Exception ex)
                    {
                        Debug.LogError(ex.Message);
                        if (ex.InnerException != null)
                            Debug.LogError($"InnerException: {ex.InnerException.Message}");
                    }
                }
                else
                {
                    // Loads the info popup prefab asynchronously, then shows it through
                    // PopupController with the error text as its data.
                    OblanixResource.GameObjects.InfoPopup_async(popupGameObject =>
                    {
                        PopupController.Instance.ShowPopup(typeof(InfoPopupController), popupGameObject,
                            new PopupData { Data = "خطا در خرید" });
                    });
                }
            });
        }

        #endregion
    }
}
