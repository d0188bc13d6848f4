using System;
using System.Collections.Generic;
using Controllers;
using DataServices;
using Menu.Controllers;
using Messaging.Hub.Providers;
using Models;
using UnityEngine;
using UnityEngine.SceneManagement;
using Utilities;

namespace Infrastructure
{
    /// <summary>
    /// The game's state across scenes: the player data, what is selected to play, where the menu
    /// opens, and the settings. It lives in the boot scene, loads the player data, then opens
    /// the menu.
    /// </summary>
    public class GameManager : Singleton<GameManager>
    {
        #region fields

        [SerializeField] private Sprite _noImageSprite;

        #endregion

        #region properties

        public PlayerSaveData PlayerSaveData { get; set; }

        public int SelectedChapterNumber { get; set; }

        public int SelectedLevelNumber { get; set; }

        public bool IsDailyChallenge { get; set; }

        public CrossWordLevel DailyLevel { get; set; }

        public DailyChallengeSavedWords DailyChallengeSavedWords { get; set; }

        public List<SavedWords> SavedWordsList { get; set; }

        /// <summary>
        /// The menu view to open when the menu scene loads; null opens the main menu.
        /// </summary>
        public Type LoadTargetType { get; set; }

        /// <summary>
        /// The id under which the gameplay view waits for the back key.
        /// </summary>
        public string ActiveControllerName { get; set; }

        /// <summary>
        /// How many words the player's current chest holds.
        /// </summary>
        public int ChestCapacity => Singleton<ShopDataService>.Instance.GetChestCapacity(PlayerSaveData.ChestLevel);

        public Sprite NoImageSprite
        {
            get => _noImageSprite;
            set => _noImageSprite = value;
        }

        public bool PreventGoogleSave { get; set; }

        public bool FirebaseInitialised { get; set; }

        public bool CanUseAdvertises { get; set; } = StaticValues.CanUseAdvertises;

        public bool CanUseGooglePlay { get; set; } = StaticValues.CanUseGooglePlay;

        public bool CanPurchasePackages { get; set; } = StaticValues.CanPurchasePackages;

        public bool CanUseGlimPhone { get; set; } = StaticValues.CanUseGlimPhone;

        #endregion

        #region Unity methods

        private void Awake()
        {
            DontDestroyOnLoad(gameObject);
        }

        /// <summary>
        /// The first start: from the boot scene (not one of Scenes) the menu opens once the
        /// player data is loaded.
        /// </summary>
        private void Start()
        {
            Initialize(() =>
            {
                if (!Enum.TryParse(SceneManager.GetActiveScene().name, out Scenes _))
                {
                    SceneManager.LoadScene(Scenes.scn_Menu.ToString());
                }
            });
        }

        /// <summary>
        /// The Android back key arrives as Escape.
        /// </summary>
        private void Update()
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                OnBackKey();
            }
        }

        #endregion

        #region methods

        /// <summary>
        /// Loads the player data and the cloud-save choice, then calls back.
        /// </summary>
        public void Initialize(Action onComplete)
        {
            PreventGoogleSave = ES3.KeyExists(nameof(PreventGoogleSave)) && ES3.Load<bool>(nameof(PreventGoogleSave));
            // Analytics takes no setup call here.
            FirebaseInitialised = true;
            Singleton<GameDataService>.Instance.LoadPlayerData(playerData =>
            {
                PlayerSaveData = playerData;
                onComplete?.Invoke();
            });
        }

        /// <summary>
        /// The interstitial shown from the main menu, when ads are allowed.
        /// </summary>
        public void CheckSoldatroAdvertise()
        {
            if (CanUseAdvertises)
            {
                AdvertiseController.Instance.ShowFullBannerAdvertise();
            }
        }

        /// <summary>
        /// The interstitial shown after a won level, when ads are allowed.
        /// </summary>
        public void CheckGlimAdvertise()
        {
            if (CanUseAdvertises)
            {
                AdvertiseController.Instance.ShowFullBannerAdvertise();
            }
        }

        /// <summary>
        /// The back key. In gameplay it sends "OnBackPressed" to the view waiting under
        /// ActiveControllerName; in the menu it goes to the top popup, else the shown view.
        /// </summary>
        public void OnBackKey()
        {
            if (SceneManager.GetActiveScene().name == Scenes.scn_Gameplay.ToString())
            {
                SimpleMessaging.Instance.SendMessage(new MessageData<Type, string>
                {
                    Command = "OnBackPressed",
                    Message = GetType()
                }, ActiveControllerName);
                return;
            }

            ControllerBase.PressBack(PopupController.Instance.TopPopup);
        }

        #endregion
    }
}
