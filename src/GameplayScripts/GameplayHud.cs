/*
 * Runs the in-game heads-up display: it shows the player's coin total, offers coins for watching
 * an ad, and handles leaving the level. Coin changes arrive through CoinDataService's
 * CoinAmountChanged callback and are animated from CurrentCoin to the new total; Start fetches the
 * current total through the same path. The add-coin button opens a yes/no popup whose yes action
 * asks AdvertiseController for a coin ad, and the controller's reward callback grants 10 coins.
 * The back button and an "OnBackPressed" message both open a confirmation popup before the menu
 * scene loads.
 */
using System.Collections;
using Controllers;
using DataServices;
using DG.Tweening;
using Infrastructure;
using Menu.Controllers;
using Messaging.Hub.Providers;
using Models;
using Models.Constants;
using UnityEngine;
using UnityEngine.SceneManagement;
using Utilities;
using static Utilities.OblanixResource;
using OblanixComponents;

namespace GameplayScripts
{
    public class GameplayHud : MonoBehaviour
    {
        /// <summary>
        /// The value the coin text tweens from. It is updated only when a tween completes, so it
        /// starts at 0 and the first update counts up from zero.
        /// </summary>
        public int CurrentCoin { get; set; }
        private AsyncOperation _loadSceneAsync;

        #region Properties

        private Animator _advertiseButtonAnimator;

        [SerializeField]
        private OblanixText _playerCoin;

        [SerializeField]
        private OblanixButton _addCoinButton;

        [SerializeField]
        private OblanixButton _backButton;

        [SerializeField]
        private Animator _hudAnimator;

        [SerializeField]
        private GameObject _popUpAdsQuestion;

        public GameObject PopUpAdsQuestion
        {
            get => _popUpAdsQuestion;
            set => _popUpAdsQuestion = value;
        }

        [SerializeField]
        private OblanixButton _buttonYes;

        public OblanixButton ButtonYes
        {
            get => _buttonYes;
            set => _buttonYes = value;
        }

        [SerializeField]
        private OblanixButton _buttonNo;

        public OblanixButton ButtonNo
        {
            get => _buttonNo;
            set => _buttonNo = value;
        }

        public OblanixText PlayerCoin
        {
            get => _playerCoin;
            set => _playerCoin = value;
        }

        public OblanixButton AddCoinButton
        {
            get => _addCoinButton;
            set => _addCoinButton = value;
        }

        public OblanixButton BackButton
        {
            get => _backButton;
            set => _backButton = value;
        }

        public Animator HudAnimator
        {
            get => _hudAnimator;
            set => _hudAnimator = value;
        }

        #endregion

        #region Unity methods

        private void Awake()
        {
            // AddCoinButton must be assigned before Awake, since it is used here without a check.
            _advertiseButtonAnimator = AddCoinButton.GetComponent<Animator>();

            // Registers under this class's name. The handler reacts only to the exact
            // "OnBackPressed" command, compared ordinally, and OnDestroy unregisters it.
            SimpleMessaging.Instance.Register<System.Type>(this, message =>
            {
                if (message.Command.Equals("OnBackPressed",
                    System.StringComparison.Ordinal))
                {
                    BackToMainMenu();
                }
            }, GetType().Name);

            // Plain assignment replaces any callback set earlier, so only the most recent HUD
            // receives coin updates.
            CoinDataService.Instance.CoinAmountChanged = CoinAmountChanged;

            if (AddCoinButton)
            {
                AddCoinButton.onClick.AddListener(() => StartCoroutine(ShowCoinAdvertise()));
            }

            if (BackButton)
            {
                BackButton.onClick.AddListener(BackToMainMenu);
            }

            if (!HudAnimator)
            {
                HudAnimator = GetComponent<Animator>();
            }

            // These assignments also replace earlier handlers, so ad errors and rewards go only to
            // this HUD.
            AdvertiseController.Instance.OnError = ShowAdvertiseError;
            AdvertiseController.Instance.OnReward = GiveAdvertiseReward;
        }

        private void Start()
        {
            // Fetching the total here routes it through CoinAmountChanged, so the starting value
            // animates in like any later change.
            CoinDataService.Instance.GetPlayerCoin(CoinAmountChanged);
        }

        private void OnDestroy()
        {
            SimpleMessaging.Instance.UnRegister<System.Type>(this);

            if (AddCoinButton)
            {
                AddCoinButton.onClick.RemoveAllListeners();
            }

            if (BackButton)
            {
                BackButton.onClick.RemoveAllListeners();
            }
        }

        #endregion

        #region CoinButton

        /// <summary>
        /// The popup appears at once, but its buttons are wired 0.2 seconds later. Removing each
        /// listener before adding it keeps exactly one of each when the popup is opened repeatedly.
        /// </summary>
        IEnumerator ShowCoinAdvertise()
        {
            PopUpAdsQuestion.SetActive(true);
            yield return new WaitForSeconds(0.2f);
            ButtonYes.onClick.RemoveListener(ShowVideo);
            ButtonNo.onClick.RemoveListener(ClosePopUp);
            ButtonYes.onClick.AddListener(ShowVideo);
            ButtonNo.onClick.AddListener(ClosePopUp);
        }

        void ShowVideo()
        {
            PopUpAdsQuestion.SetActive(false);
            AdvertiseController.Instance.ShowAd(AdvertiseAction.Coin);
        }

        void ClosePopUp()
        {
            PopUpAdsQuestion.SetActive(false);
        }

        /// <summary>
        /// Only Coin actions pay out here: 10 coins are added and saved under the source name
        /// "WatchAdvertise".
        /// </summary>
        private void GiveAdvertiseReward(AdvertiseAction advertiseAction)
        {
            if (advertiseAction == AdvertiseAction.Coin)
            {
                IncreasePlayerCoin(10, "WatchAdvertise", true);
            }
        }

        private void ShowAdvertiseError(string message)
        {
            Debug.LogError(message);
            // After logging, an info popup with a fixed message is shown once the popup prefab has
            // loaded.
            OblanixResource.GameObjects.InfoPopup_async(result =>
            {
                PopupController.Instance.ShowPopup(typeof(InfoPopupController), result,
                    new PopupData
                    {
                        Data = "خطا هنگام نمایش ویدئو تبلیغاتی"
                    });
            });
        }

        #endregion

        private void CoinAmountChanged(int coin)
        {
            StartCoroutine(StartChangeCoinAnimation(coin));
        }

        /// <summary>
        /// Waits half a second, then tweens the shown number over one second with N0 digit
        /// grouping, so 1500 shows as "1,500" in a culture that uses commas. A change arriving
        /// mid-tween starts again from the old CurrentCoin.
        /// </summary>
        private IEnumerator StartChangeCoinAnimation(int coin)
        {
            yield return new WaitForSeconds(0.5f);
            if (PlayerCoin)
            {
                DOVirtual.Float(CurrentCoin, coin, 1, result => { PlayerCoin.text = ((int)result).ToString("N0"); })
                    .SetEase(Ease.InCirc).OnComplete(() => { CurrentCoin = coin; });
            }
        }

        private void BackToMainMenu()
        {
            // Ignored while any popup is open, which also keeps repeated back presses from
            // stacking confirmation popups.
            if (PopupController.Instance.IsAnyPopupShown)
            {
                return;
            }

            OblanixResource.GameObjects.QuestionPopup_async(result =>
            {
                PopupController.Instance.ShowPopup(typeof(QuestionPopupController), result,
                    new PopupData
                    {
                        Data = "از خروج مطمئنی؟",
                        FirstAction = () =>
                        {
                            // On confirmation, a daily challenge uses a null load target while a
                            // regular level targets the levels screen; the level selection is
                            // cleared in both cases.
                            GameManager.Instance.LoadTargetType = GameManager.Instance.IsDailyChallenge
                                ? null
                                : typeof(LevelsController);
                            GameManager.Instance.SelectedLevelNumber = 0;

                            // The stored operation stops a second scene load if the confirmation
                            // runs again while loading.
                            if (_loadSceneAsync is null)
                            {
                                _loadSceneAsync =
                                    SceneManager.LoadSceneAsync(Scenes.scn_Menu.ToString());
                            }
                        }
                    });
            });
        }

        #region Coin

        public void IncreasePlayerCoin(int coin, string sourceName, bool needSave)
        {
            CoinDataService.Instance.IncreasePlayerCoin(coin, sourceName, needSave);
        }

        /// <summary>
        /// Unlike IncreasePlayerCoin, this does not save unless needSave is passed as true.
        /// </summary>
        public void DecreasePlayerCoin(int coin, string sinkName, bool needSave = false)
        {
            CoinDataService.Instance.DecreasePlayerCoin(coin, sinkName, needSave);
        }

        #endregion

        #region Animator

        /// <summary>
        /// Sets the trigger only when an animator exists, either assigned or found in Awake.
        /// </summary>
        public void HideHud()
        {
            if (HudAnimator)
            {
                HudAnimator.SetTrigger("HideHUD");
            }
        }

        public void ShowHud()
        {
            if (HudAnimator)
            {
                HudAnimator.SetTrigger("ShowHUD");
            }
        }

        public void EnableAdvertiseButton()
        {
            AddCoinButton.gameObject.SetActive(true);
        }

        public void DisableAdvertiseButton()
        {
            AddCoinButton.gameObject.SetActive(false);
        }

        /// <summary>
        /// Shakes only if the button has an Animator; that Animator was looked up once in Awake.
        /// </summary>
        public void AnimateAdvertiseButton()
        {
            if (_advertiseButtonAnimator)
            {
                _advertiseButtonAnimator.SetTrigger("Shake");
            }
        }

        #endregion
    }
}
