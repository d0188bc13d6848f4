/*
 * Coin-shop popup that fills up to four purchase slots from the store items returned by
 * ShopDataService and wires each slot's button to a purchase. Awake writes each slot's coin amount
 * and price, and registers a listener that passes that slot's item to BuyPackage with a fixed
 * PackageType. BuyPackage hands the purchase to PurchaseController, and its callback either
 * credits coins, plays a coin effect and logs an analytics event, or shows an error popup.
 */
using System.Linq;
using Controllers;
using DataServices;
using Infrastructure;
using Menu.Controllers;
using Menu.Models;
using Models;
using Models.Constants;
using OblanixComponents;
using UnityEngine;
using UnityEngine.Events;
using Utilities;

namespace Assets.Scripts.GameplayScripts
{
    public class ShopCoinHud : MonoBehaviour
    {
        [SerializeField] private OblanixText _textCoinCount1;
        [SerializeField] private OblanixButton _buttonByCoin1;

        [SerializeField] private OblanixText _textCoinCount2;
        [SerializeField] private OblanixButton _buttonByCoin2;

        [SerializeField] private OblanixText _textCoinCount3;
        [SerializeField] private OblanixButton _buttonByCoin3;

        [SerializeField] private OblanixText _textCoinCount4;
        [SerializeField] private OblanixButton _buttonByCoin4;

        [SerializeField] private OblanixButton _buttonClose;
        [SerializeField] private GameObject _popUp;

        /// <summary>
        /// Store items as read in Awake; list index i maps to slot i+1, so index 0 fills slot 1 and
        /// index 3 fills slot 4.
        /// </summary>
        private System.Collections.Generic.List<ShopItemModel> items;

        public GameObject PopUp
        {
            get => _popUp;
            set => _popUp = value;
        }

        public OblanixText TextCoinCount1
        {
            get => _textCoinCount1;
            set => _textCoinCount1 = value;
        }

        public OblanixText TextCoinCount2
        {
            get => _textCoinCount2;
            set => _textCoinCount2 = value;
        }

        public OblanixText TextCoinCount3
        {
            get => _textCoinCount3;
            set => _textCoinCount3 = value;
        }

        public OblanixText TextCoinCount4
        {
            get => _textCoinCount4;
            set => _textCoinCount4 = value;
        }

        public OblanixButton ButtonClose
        {
            get => _buttonClose;
            set => _buttonClose = value;
        }

        public OblanixButton ButtonByCoin1
        {
            get => _buttonByCoin1;
            set => _buttonByCoin1 = value;
        }

        public OblanixButton ButtonByCoin2
        {
            get => _buttonByCoin2;
            set => _buttonByCoin2 = value;
        }

        public OblanixButton ButtonByCoin3
        {
            get => _buttonByCoin3;
            set => _buttonByCoin3 = value;
        }

        public OblanixButton ButtonByCoin4
        {
            get => _buttonByCoin4;
            set => _buttonByCoin4 = value;
        }


        private void Awake()
        {
            // Items are read once here; later changes to the store list do not refresh the labels
            // or the items captured by the listeners.
            items = ShopDataService.Instance.GetStoreItems().ToList();
            // Only indexes 0 to 3 have a slot. With more than four items the extra ones are
            // skipped, and with fewer the unused slots keep the text the scene gave them. Walking
            // backward does not change the result, since each index writes only its own slot.
            for (var i = items.Count - 1; i >= 0; i--)
            {
                // Declared inside the loop body, so each lambda below captures its own item rather
                // than the last one visited.
                var item = items[i];
                if (i == 0)
                {
                    // N0 gives group separators and no decimals, for example 12000 becomes 12,000
                    // in a culture using commas, followed by a fixed unit suffix.
                    TextCoinCount1.text = $"{item.CoinAmount:N0} سکه";
                    // The price label is the first OblanixText found on the button or its
                    // children.
                    ButtonByCoin1.GetComponentInChildren<OblanixText>().text = $"{item.Cost:N0} تومان";
                    ButtonByCoin1.onClick.AddListener(() => { ButtonByCoin1Click(item); });
                }
                else if (i == 1)
                {
                    TextCoinCount2.text = $"{item.CoinAmount:N0} سکه";
                    ButtonByCoin2.GetComponentInChildren<OblanixText>().text = $"{item.Cost:N0} تومان";
                    ButtonByCoin2.onClick.AddListener(() => { ButtonByCoin2Click(item); });
                }
                else if (i == 2)
                {
                    TextCoinCount3.text = $"{item.CoinAmount:N0} سکه";
                    ButtonByCoin3.GetComponentInChildren<OblanixText>().text = $"{item.Cost:N0} تومان";
                    ButtonByCoin3.onClick.AddListener(() => { ButtonByCoin3Click(item); });
                }
                else if (i == 3)
                {
                    TextCoinCount4.text = $"{item.CoinAmount:N0} سکه";
                    ButtonByCoin4.GetComponentInChildren<OblanixText>().text = $"{item.Cost:N0} تومان";
                    ButtonByCoin4.onClick.AddListener(() => { ButtonByCoin4Click(item); });
                }
            }

            ButtonClose.onClick.AddListener(ButtonCloseClick);
        }

        private void ButtonCloseClick()
        {
            PopUp.SetActive(false);
        }

        /// <summary>
        /// Called from outside to open the shop; nothing in this class opens it on its own.
        /// </summary>
        public void ShowPopUp()
        {
            PopUp.SetActive(true);
        }

        /// <summary>
        /// Each slot handler pairs its slot with a fixed PackageType and uses its own button's
        /// transform as the parent for the coin effect; the coin amount comes from the item
        /// captured in Awake.
        /// </summary>
        private void ButtonByCoin4Click(ShopItemModel shopItemModel)
        {
            BuyPackage(PackageType.CoinPackage04, shopItemModel.CoinAmount, ButtonByCoin4.transform);
        }

        private void ButtonByCoin3Click(ShopItemModel shopItemModel)
        {
            BuyPackage(PackageType.CoinPackage03, shopItemModel.CoinAmount, ButtonByCoin3.transform);
        }

        private void ButtonByCoin2Click(ShopItemModel shopItemModel)
        {
            BuyPackage(PackageType.CoinPackage02, shopItemModel.CoinAmount, ButtonByCoin2.transform);
        }

        private void ButtonByCoin1Click(ShopItemModel shopItemModel)
        {
            BuyPackage(PackageType.CoinPackage01, shopItemModel.CoinAmount, ButtonByCoin1.transform);
        }

        private void BuyPackage(PackageType packageType, int coinAmount, Transform purchaseEffect)
        {
            // The callback's bool is the purchase outcome; when and on which thread it runs is
            // decided by PurchaseController.
            PurchaseController.Instance.BuyPackage(packageType, result =>
            {
                if (result)
                {
                    // Coins are credited before any analytics work, so a failure in the logging
                    // below cannot undo the grant.
                    CoinDataService.Instance.IncreasePlayerCoin(coinAmount, null, true);
                    OblanixResource.GameObjects.CoinsEffect_async(coinEffect =>
                    {
                        // The effect is spawned as a child of the clicked button only once the
                        // asynchronous load hands back the prefab.
                        Instantiate(coinEffect, purchaseEffect);
                    });
                    var chapterNumber = GameManager.Instance.SelectedChapterNumber;
                    var levelNumber = GameManager.Instance.SelectedLevelNumber;
                    // A chapter of 0 or less falls back to the last solved chapter, and a level
                    // below 0 falls back to the last solved level of that (possibly replaced)
                    // chapter, while a level of exactly 0 is kept. For example chapter 0 and level
                    // -1 become the last solved chapter, say 3, then the last solved level in
                    // chapter 3.
                    if (chapterNumber <= 0)
                    {
                        chapterNumber = GameDataService.Instance.GetLastSolvedChapterNumber();
                    }

                    if (levelNumber < 0)
                    {
                        levelNumber = GameDataService.Instance.GetLastSolvedLevelNumber(chapterNumber);
                    }

                    try
                    {
                        // Logging runs only when Firebase reports itself initialised. PlayerCoin
                        // is read at this point, after the increase call, and any exception is
                        // written to the Unity log with its inner message rather than rethrown.
                        if (GameManager.Instance.FirebaseInitialised)
                            Firebase.Analytics.FirebaseAnalytics.LogEvent("BuyPackage",
                                new Firebase.Analytics.Parameter("Chapter", chapterNumber),
                                new Firebase.Analytics.Parameter("Level", levelNumber),
                                new Firebase.Analytics.Parameter("PackageType",
                                    packageType.ToString()),
                                new Firebase.Analytics.Parameter("PlayerCoin",
                                    GameManager.Instance.PlayerSaveData.PlayerCoin));
                    }
                    catch (System.Exception e)
                    {
                        Debug.LogError(e.Message);
                        if (e.InnerException != null)
                            Debug.LogError($"InnerException: {e.InnerException.Message}");
                    }
                }
                else
                {
                    // Show Popup Error
                    OblanixResource.GameObjects.InfoPopup_async(popupGameObject =>
                    {
                        // Shown only after the info popup prefab has loaded asynchronously; Data
                        // carries a fixed error message.
                        PopupController.Instance.ShowPopup(typeof(InfoPopupController), popupGameObject,
                            new PopupData
                            {
                                Data = "خطا در خرید"
                            });
                    });
                }
            });
        }
    }
}
