/*
 * Drives a Unity popup that shows how full the player's word chest is, lets the player claim the
 * chest reward once it is full, and lists three chest upgrades that can be bought. Awake wires the
 * buttons, sets up the slider, loads the chest sprite for the saved chest level and fills the
 * three upgrade slots. ShowPopup refreshes the progress each time the popup opens and stores a
 * callback that runs after a claim. Purchases go through PurchaseController and, on success, raise
 * the saved chest level and save progress. The _isInAnimation flag blocks claiming and closing
 * while the reward animation plays.
 */
using System;
using System.Collections;
using Infrastructure;
using Models.Constants;
using OblanixComponents;
using UnityEngine;
using UnityEngine.UI;
using Utilities;
using Logger = Infrastructure.Logger;

namespace GameplayScripts
{
    public class ChestProgressPopup : MonoBehaviour
    {
        #region Members

        /// <summary>
        /// True from a successful claim until the reward animation ends; ClaimReward and HidePopup
        /// return early while it is set, and ShowPopup clears it.
        /// </summary>
        private bool _isInAnimation;
        /// <summary>
        /// Callback passed to ShowPopup and invoked once the claim animation finishes; each
        /// ShowPopup call replaces it.
        /// </summary>
        private Action _emptyChest;
        [SerializeField] private OblanixButton _claimButton;
        [SerializeField] private OblanixButton _closeButton;
        [SerializeField] private OblanixText _progressText;
        [SerializeField] private Slider _progress;
        [SerializeField] private Image _chestImage;
        [SerializeField] private GameObject _rewardGameObject;
        [SerializeField] private GameObject _chestItem1;
        [SerializeField] private GameObject _chestItem2;
        [SerializeField] private GameObject _chestItem3;
        [SerializeField] private GameObject _hintText;
        [SerializeField] private OblanixButton _buttonShowChestItem;
        [SerializeField] private OblanixText _textCapacity1;
        [SerializeField] private OblanixText _textCapacity2;
        [SerializeField] private OblanixText _textCapacity3;
        [SerializeField] private OblanixText _textReward1;
        [SerializeField] private OblanixText _textReward2;
        [SerializeField] private OblanixText _textReward3;
        [SerializeField] private Image _imageChest1;
        [SerializeField] private Image _imageChest2;
        [SerializeField] private Image _imageChest3;

        #endregion Members

        #region Properties

        /// <summary>
        /// Public accessors over the serialized references; the methods below read the fields
        /// through these properties.
        /// </summary>
        public Image ImageChest1 { get => _imageChest1; set => _imageChest1 = value; }
        public Image ImageChest2 { get => _imageChest2; set => _imageChest2 = value; }
        public Image ImageChest3 { get => _imageChest3; set => _imageChest3 = value; }
        public OblanixText TextReward1 { get => _textReward1; set => _textReward1 = value; }
        public OblanixText TextReward2 { get => _textReward2; set => _textReward2 = value; }
        public OblanixText TextReward3 { get => _textReward3; set => _textReward3 = value; }
        public OblanixText TextCapacity1 { get => _textCapacity1; set => _textCapacity1 = value; }
        public OblanixText TextCapacity2 { get => _textCapacity2; set => _textCapacity2 = value; }
        public OblanixText TextCapacity3 { get => _textCapacity3; set => _textCapacity3 = value; }
        public GameObject HintText { get => _hintText; set => _hintText = value; }
        public OblanixButton ButtonShowChestItem { get => _buttonShowChestItem; set => _buttonShowChestItem = value; }
        public OblanixButton ClaimButton { get => _claimButton; set => _claimButton = value; }
        public OblanixButton CloseButton { get => _closeButton; set => _closeButton = value; }
        public OblanixText ProgressText { get => _progressText; set => _progressText = value; }
        public Slider Progress { get => _progress; set => _progress = value; }
        public Image ChestImage { get => _chestImage; set => _chestImage = value; }
        public GameObject RewardGameObject { get => _rewardGameObject; set => _rewardGameObject = value; }
        public GameObject ChestItem1 { get => _chestItem1; set => _chestItem1 = value; }
        public GameObject ChestItem2 { get => _chestItem2; set => _chestItem2 = value; }
        public GameObject ChestItem3 { get => _chestItem3; set => _chestItem3 = value; }

        #endregion Properties

        #region MonoBehaviour Methods

        /// <summary>
        /// Values read here reflect the save data at the moment Awake runs; ShowPopup repeats the
        /// slider setup each time the popup opens.
        /// </summary>
        private void Awake()
        {
            // The null checks let the popup work without a claim or close button assigned.
            if (ClaimButton)
                ClaimButton.onClick.AddListener(ClaimReward);
            if (CloseButton)
                CloseButton.onClick.AddListener(HidePopup);

            int chestLevel = Singleton<GameManager>.Instance.PlayerSaveData.ChestLevel;

            //most important settings
            Progress.wholeNumbers = true;
            Progress.minValue = 0;
            Progress.maxValue = Singleton<GameManager>.Instance.ChestCapacity;


            // The chest sprite comes from the chest type for the saved level and is assigned in
            // the callback, so the image may change after Awake returns.
            Utilities.OblanixResource.Sprites.GetByEnum(Singleton<DataServices.ShopDataService>.Instance.GetChestType(chestLevel),
                string.Empty, result => ChestImage.sprite = result);

            // At chest level 3 the show-upgrades button is hidden and the hint text is shown in
            // its place; any other level shows the button and hides the hint.
            if (chestLevel == 3)
            {
                ButtonShowChestItem.gameObject.SetActive(false);
                HintText.SetActive(true);
            }
            else
            {
                ButtonShowChestItem.gameObject.SetActive(true);
                HintText.SetActive(false);
            }
            InitChestsItems();
            // Each click starts a new reveal coroutine.
            ButtonShowChestItem.onClick.AddListener(() => StartCoroutine(ShowChestsItems()));
        }

        /// <summary>
        /// Walks the store chest list and fills one slot per item in list order: the first item
        /// goes to slot 1, the second to slot 2 and the third to slot 3. Further items are ignored,
        /// and a missing item leaves its slot unchanged.
        /// </summary>
        private void InitChestsItems()
        {
            int slotNumber = 1;
            var chestList = Singleton<DataServices.ShopDataService>.Instance.GetStoreChestItems();
            {
                foreach (var item in chestList)
                {
                    if (slotNumber == 1)
                    {
                        var button1 = ChestItem1.GetComponentInChildren<OblanixButton>(true);
                        // A slot at or below the saved chest level shows the purchased label
                        // instead of its cost. For example, with ChestLevel 2 slots 1 and 2 show
                        // the purchased label, while slot 3 shows its cost with N0 thousands
                        // separators.
                        button1.GetComponentInChildren<OblanixText>(true).text = Singleton<GameManager>.Instance.PlayerSaveData.ChestLevel >= 1 ? "خریداری شده" : $"{item.Cost:N0} تومان";
                        TextCapacity1.text = $" گنجایش {item.Capacity:N0} کلمه";
                        TextReward1.text = $"هر کلمه {item.EachWordPrize:N0} سکه";
                        Utilities.OblanixResource.Sprites.GetByEnum(PocketsSprite.spr_Pocket1, string.Empty, result =>
                        {
                            ImageChest1.sprite = result;
                        });
                        // The listener is removed before it is conditionally added because this
                        // method runs again from ShowChestsItems; without the removal each refresh
                        // would stack another purchase handler on the button.
                        button1.onClick.RemoveListener(OnBuyChestClickEvent1);
                        // Only slots above the current level get a purchase handler, so clicking
                        // an owned slot does nothing.
                        if (Singleton<GameManager>.Instance.PlayerSaveData.ChestLevel < 1)
                        {
                            button1.onClick.AddListener(OnBuyChestClickEvent1);
                        }
                    }
                    if (slotNumber == 2)
                    {
                        var button2 = ChestItem2.GetComponentInChildren<OblanixButton>(true);
                        TextReward2.text = $"هر کلمه {item.EachWordPrize:N0} سکه";
                        button2.GetComponentInChildren<OblanixText>(true).text = Singleton<GameManager>.Instance.PlayerSaveData.ChestLevel >= 2 ? "خریداری شده" : $"{item.Cost:N0} تومان";
                        TextCapacity2.text = $" گنجایش {item.Capacity:N0} کلمه";
                        Utilities.OblanixResource.Sprites.GetByEnum(PocketsSprite.spr_Pocket2, string.Empty, result =>
                        {
                            ImageChest2.sprite = result;
                        });
                        button2.onClick.RemoveListener(OnBuyChestClickEvent2);
                        if (Singleton<GameManager>.Instance.PlayerSaveData.ChestLevel < 2)
                        {
                            button2.onClick.AddListener(OnBuyChestClickEvent2);
                        }
                    }
                    if (slotNumber == 3)
                    {
                        var button3 = ChestItem3.GetComponentInChildren<OblanixButton>(true);
                        TextReward3.text = $"هر کلمه {item.EachWordPrize:N0} سکه";
                        button3.GetComponentInChildren<OblanixText>(true).text = Singleton<GameManager>.Instance.PlayerSaveData.ChestLevel >= 3 ? "خریداری شده" : $"{item.Cost:N0} تومان";
                        TextCapacity3.text = $" گنجایش {item.Capacity:N0} کلمه";
                        Utilities.OblanixResource.Sprites.GetByEnum(PocketsSprite.spr_Pocket3, string.Empty, result =>
                        {
                            ImageChest3.sprite = result;
                        });
                        button3.onClick.RemoveListener(OnBuyChestClickEvent3);
                        if (Singleton<GameManager>.Instance.PlayerSaveData.ChestLevel < 3)
                        {
                            button3.onClick.AddListener(OnBuyChestClickEvent3);
                        }
                    }
                    slotNumber++;
                }
            }
        }

        /// <summary>
        /// Reveals the three slots one after another, 0.2 seconds apart, and refreshes every slot's
        /// contents after each reveal. The activeInHierarchy check skips the refresh if the slot or
        /// the popup was turned off during the wait, for example by HidePopup.
        /// </summary>
        private IEnumerator ShowChestsItems()
        {
            ChestItem1.SetActive(true);
            yield return new WaitForSeconds(0.2f);
            if (ChestItem1.activeInHierarchy)
            {
                InitChestsItems();
            }
            ChestItem2.SetActive(true);
            yield return new WaitForSeconds(0.2f);
            if (ChestItem2.activeInHierarchy)
            {
                InitChestsItems();
            }
            ChestItem3.SetActive(true);
            yield return new WaitForSeconds(0.2f);
            if (ChestItem3.activeInHierarchy)
            {
                InitChestsItems();
            }
        }

        /// <summary>
        /// Each handler buys the package for its slot and passes the slot's Animator so a
        /// successful purchase can play its effect; BuyChest checks that the Animator exists before
        /// triggering it.
        /// </summary>
        public void OnBuyChestClickEvent1() => BuyChest(PackageType.Chest01, 1, ChestItem1.GetComponent<Animator>());
        public void OnBuyChestClickEvent2() => BuyChest(PackageType.Chest02, 2, ChestItem2.GetComponent<Animator>());
        public void OnBuyChestClickEvent3() => BuyChest(PackageType.Chest03, 3, ChestItem3.GetComponent<Animator>());


        /// <summary>
        /// Claiming starts only when GetChestReward reports a positive amount; otherwise the click
        /// does nothing and the popup stays open.
        /// </summary>
        private void ClaimReward()
        {
            if (_isInAnimation)
                return;

            if ((Singleton<DataServices.GameDataService>.Instance.GetChestReward() > 0))
            {
                _isInAnimation = true;

                StartCoroutine(ShowClaimRewardAnimation());
            }
        }

        /// <summary>
        /// Shows the reward object and waits 2.5 seconds. Only then does it clear the flag, run the
        /// callback stored by ShowPopup and hide the popup.
        /// </summary>
        private IEnumerator ShowClaimRewardAnimation()
        {
            if (RewardGameObject)
                RewardGameObject.SetActive(true);

            yield return new WaitForSeconds(2.5f);

            _isInAnimation = false;
            _emptyChest?.Invoke();

            gameObject.SetActive(false);
        }

        /// <summary>
        /// Removes the claim and close listeners that Awake added.
        /// </summary>
        private void OnDestroy()
        {
            if (ClaimButton)
                ClaimButton.onClick.RemoveAllListeners();
            if (CloseButton)
                CloseButton.onClick.RemoveAllListeners();
        }

        #endregion MonoBehaviour Methods

        #region Public Methods

        /// <summary>
        /// Called each time the popup opens. Example: with ChestCapacity 30 and 12 words collected,
        /// the slider sits at 12 of 30, the text reads "30 / 12" with the capacity first, and the
        /// claim button is not interactable. It becomes interactable once the count reaches 30 or
        /// more.
        /// </summary>
        public void ShowPopup(Action emptyChest)
        {
            _isInAnimation = false;

            //most important settings
            Progress.wholeNumbers = true;
            Progress.minValue = 0;
            Progress.maxValue = Singleton<GameManager>.Instance.ChestCapacity;


            Progress.value = Singleton<GameManager>.Instance.PlayerSaveData.CurrentChestWordsCount;
            ProgressText.text = $"{Singleton<GameManager>.Instance.ChestCapacity} / {Singleton<GameManager>.Instance.PlayerSaveData.CurrentChestWordsCount}";

            // Kept for ShowClaimRewardAnimation, which invokes it after a claim.
            _emptyChest = emptyChest;

            if (ClaimButton)
                ClaimButton.interactable = (Singleton<GameManager>.Instance.PlayerSaveData.CurrentChestWordsCount) >=
                                           (Singleton<GameManager>.Instance.ChestCapacity);

            gameObject.SetActive(true);
        }

        /// <summary>
        /// Requests the purchase and handles the result in the callback. On success the chest level
        /// is set directly to the slot's level and progress is saved before the effect and
        /// analytics run, so the upgrade is kept even if logging fails.
        /// </summary>
        private void BuyChest(PackageType packageType, int level, Animator purchaseEffect)
        {
            Singleton<Controllers.PurchaseController>.Instance.BuyPackage(packageType, result =>
            {
                if (result)
                {
                    Singleton<GameManager>.Instance.PlayerSaveData.ChestLevel = level;
                    Singleton<DataServices.GameDataService>.Instance.SaveProgress();
                    if (purchaseEffect)
                        purchaseEffect.SetTrigger("Purchase");

                    int chapterNumber = Singleton<GameManager>.Instance.SelectedChapterNumber, levelNumber = Singleton<GameManager>.Instance.SelectedLevelNumber;

                    // A chapter number of zero or less falls back to the last solved chapter. The
                    // level falls back only when it is negative, so level 0 is logged as it is.
                    if (chapterNumber <= 0)
                        chapterNumber = Singleton<DataServices.GameDataService>.Instance.GetLastSolvedChapterNumber();
                        
                    if (levelNumber < 0)
                        levelNumber = Singleton<DataServices.GameDataService>.Instance.GetLastSolvedLevelNumber(chapterNumber);

                    // Firebase is called only after it has been initialised. Any exception is
                    // caught and written to the Unity log, so analytics problems do not break the
                    // purchase callback.
                    try            //Log to Firebase
                    {
                        if (Singleton<GameManager>.Instance.FirebaseInitialised)
                            Firebase.Analytics.FirebaseAnalytics.LogEvent("BuyPackage",
                                new Firebase.Analytics.Parameter[] {
                                    new Firebase.Analytics.Parameter("Chapter", chapterNumber),
                                    new Firebase.Analytics.Parameter("Level", levelNumber),
                                    new Firebase.Analytics.Parameter("PackageType", packageType.ToString()),
                                    new Firebase.Analytics.Parameter("PlayerCoin", Singleton<GameManager>.Instance.PlayerSaveData.PlayerCoin)
                                });
                    }
                    catch (Exception e)
                    {
                        Debug.LogError(e.Message);
                        if (e.InnerException != null)
                            Debug.LogError($"InnerException: {e.InnerException.Message}");
                    }
                }
                else
                {
                    // A failed purchase loads the info popup asynchronously and shows it with a
                    // purchase-error message.
                    Utilities.OblanixResource.GameObjects.InfoPopup_async(popupGameObject =>
                    {
                        Controllers.PopupController.Instance.ShowPopup(typeof(Menu.Controllers.InfoPopupController), popupGameObject, new Models.PopupData() { Data = "خطا در خرید" });
                    });
                }
            });
        }

        /// <summary>
        /// Ignored while the claim animation runs. Otherwise it hides the popup and all three
        /// slots, so the next reveal through ShowChestsItems starts again from hidden slots.
        /// </summary>
        public void HidePopup()
        {
            if (_isInAnimation)
                return;



            gameObject.SetActive(false);
            ChestItem1.SetActive(false);
            ChestItem3.SetActive(false);
            ChestItem2.SetActive(false);
        }

        #endregion Public Methods
    }
}
