/*
 * Main menu view model. It keeps the coin display in step with CoinDataService, toggles a daily
 * challenge loading indicator when the controller asks, and shows a tutorial hand when a
 * "ShowTutorialHand" message arrives. On start it either jumps to the view named by
 * GameManager.LoadTargetType, or runs the first tutorial step or CheckForWheelsFortune. Each later
 * show repeats that tutorial-or-wheel choice. The coin, settings, daily challenge and mobile icon
 * buttons do nothing while the tutorial is at its first step.
 */
using Controllers;
using DataServices;
using Infrastructure;
using Menu.Controllers;
using Messaging.Hub.Providers;
using Models;
using Models.Constants;
using Packages.M4u.Scripts.Rallenex;
using Utilities;

namespace Menu.ViewModels
{
    public class MainMenuBindingViewModel : OblanixViewModel<MainMenuController>
    {
        #region Binding Parameters

        private readonly OblanixProp<int> _playerCoin = new OblanixProp<int>();

        private readonly OblanixProp<bool> _showDailyChallengeLoading = new OblanixProp<bool>();
        
        private readonly OblanixProp<bool> _showTutorialHand = new OblanixProp<bool>();

        #endregion

        #region Methods

        #region Binding Properties

        public int PlayerCoin
        {
            get => _playerCoin.Value;
            set => _playerCoin.Value = value;
        }
        
        public bool ShowDailyChallengeLoading
        {
            get => _showDailyChallengeLoading.Value;
            set => _showDailyChallengeLoading.Value = value;
        }
        
        public bool ShowTutorialHand
        {
            get => _showTutorialHand.Value;
            set => _showTutorialHand.Value = value;
        }

        #endregion

        #region Constructor

        #endregion

        protected override void Awake()
        {
            base.Awake();
            Controller.SetDailyChallengeLoadingVisibilityAction = SetDailyChallengeLoadingVisibility;
            Controller.OnIsShownChanged = OnIsShownChanged;
            // This is an assignment, so it replaces whatever handler the service held before.
            Singleton<CoinDataService>.Instance.CoinAmountChanged = CoinAmountChanged;
            // The menu starts visible only when no load target is pending. With a target, Start
            // shows that view instead.
            IsShown = GameManager.Instance.LoadTargetType == null;
            ShowTutorialHand = false;
            // Registered under this type's name. Null data or any other command is ignored, and
            // OnDestroy removes the registration.
            SimpleMessaging.Instance.Register<string>(this, data =>
            {
                if (data != null && data.Command.Equals("ShowTutorialHand"))
                {
                    ShowTutorialHand = true;
                }
            }, GetType().Name);
        }

        private void OnDestroy()
        {
            SimpleMessaging.Instance.UnRegister<string>(this);
        }

        /// <summary>
        /// On each later show, the tutorial hand is hidden and the same tutorial-or-wheel choice
        /// that Start makes is run again.
        /// </summary>
        private void OnIsShownChanged(bool isShown, object data)
        {
            if (!isShown) return;
            
            ShowTutorialHand = false;
            if (Singleton<GameDataService>.Instance.GetTutorialStep() == TutorialStep.FirstStep)
            {
                Controller.ShowTutorial();
            }
            else
            {
                Controller.CheckForWheelsFortune();
            }
        }

        private void SetDailyChallengeLoadingVisibility(bool isShown)
        {
            ShowDailyChallengeLoading = isShown;
        }
        
        private void CoinAmountChanged(int coin)
        {
            PlayerCoin = coin;
        }

        private void Start()
        {
            // Fetches the current amount through the same handler that change notifications use.
            Singleton<CoinDataService>.Instance.GetPlayerCoin(CoinAmountChanged);
            
            // LoadTargetType is cleared before ShowView, so the pending jump happens once. Any
            // other target type is neither cleared nor acted on here.
            if (GameManager.Instance.LoadTargetType != null)
            {
                if (GameManager.Instance.LoadTargetType == typeof(LevelsController))
                {
                    GameManager.Instance.LoadTargetType = null;
                    // The levels view receives the saved chapter number as its show data, which
                    // its show handler reads as the chapter.
                    Controller.ShowView(typeof(LevelsController), GameManager.Instance.SelectedChapterNumber);
                }
                else if (GameManager.Instance.LoadTargetType == typeof(ChaptersController))
                {
                    GameManager.Instance.LoadTargetType = null;
                    Controller.ShowView(typeof(ChaptersController), null);
                }
            }
            else
            {
                if (Singleton<GameDataService>.Instance.GetTutorialStep() == TutorialStep.FirstStep)
                {
                    Controller.ShowTutorial();
                }
                else
                {
                    Controller.CheckForWheelsFortune();
                }
            }
            
        }

        protected override void OnBackPressed()
        {
            // With the menu visible and no popup open, back loads the exit popup asynchronously
            // and shows it.
            if (IsShown && !PopupController.Instance.IsAnyPopupShown)
            {
                OblanixResource.GameObjects.ExitPopup_async(result =>
                {
                    PopupController.Instance.ShowPopup(typeof(ExitPopupController), result, null);
                });
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// Unlike the other menu buttons, this one has no tutorial or popup guard.
        /// </summary>
        public void OnGoogleDeleteButtonClickEvent()
        {
            //I use this in emergency or reset
            Singleton<GooglePlayController>.Instance.DeleteSavedGame();
        }

        public void OnHudCoinButtonClickEvent()
        {
            if(Singleton<GameDataService>.Instance.GetTutorialStep() == TutorialStep.FirstStep) return;

            // Opens the shop only when GameManager allows package purchases; otherwise it shows a
            // toast.
            if (GameManager.Instance.CanPurchasePackages)
            {
                Controller.ShowView(typeof(ShopController), null);
            }
            else
            {
                ToastController.Instance.ShowToast("عدم دسترسی به فروشگاه بازی");
            }
        }

        public void OnSettingsButtonClickEvent()
        {
            if (Singleton<GameDataService>.Instance.GetTutorialStep() == TutorialStep.FirstStep) return;
            
            OblanixResource.GameObjects.SettingsPopup_async(result =>
            {
                PopupController.Instance.ShowPopup(typeof(SettingsPopupController), result, new PopupData());
            });
        }
        
        public void OnShowChaptersButtonClickEvent()
        {
            Controller.ShowView(typeof(ChaptersController), null);
        }

        public void OnShowDailyChallengesButtonClickEvent()
        {
            if(Singleton<GameDataService>.Instance.GetTutorialStep() == TutorialStep.FirstStep) return;
            
            // The daily challenge stays locked while GetLastSolvedLevelNumber(2) returns below 10.
            // A value of 9 shows a toast and stops; 10 or more asks the controller to load it.
            if (Singleton<GameDataService>.Instance.GetLastSolvedLevelNumber(2) < 10)
            {
                ToastController.Instance.ShowToast($"چالش روزانه پس از ورود{System.Environment.NewLine}به تایلند باز می شود");
                return;
            }
            
            Controller.LoadDailyChallenge();
        }
        
        public void OnMobileIconClickEvent()
        {
            if(Singleton<GameDataService>.Instance.GetTutorialStep() == TutorialStep.FirstStep) return;

            // Without CanUseGlimPhone, the tap is ignored with no message.
            if (GameManager.Instance.CanUseGlimPhone)
            {
                Controller.ShowMobile();
            }
        }
        
        #endregion
    }
}
