/*
 * Runs the board shown when a chapter ends. SetWinboardData stores the level's coin reward and
 * fills the reward and title texts; the title joins a fixed prefix with the current chapter's
 * name. ShowWinboard activates and animates the board, and ShowChestRewardAnimation then counts
 * the shown coins up to the level reward plus the chapter's reward. The menu button either opens a
 * rating popup, for an unrated game after chapters 1 to 3, or returns to the chapter list in the
 * menu scene.
 */
using Controllers;
using DataServices;
using DG.Tweening;
using Infrastructure;
using Menu.Controllers;
using Models;
using Models.Constants;
using UnityEngine;
using UnityEngine.SceneManagement;
using Utilities;
using static Utilities.OblanixResource;
using OblanixComponents;

namespace GameplayScripts
{
    public class EndChapterWinboard : MonoBehaviour
    {
        private AsyncOperation _loadSceneAsync;
        /// <summary>
        /// Level reward kept from SetWinboardData as the start value of the chest count-up; it
        /// stays 0 if SetWinboardData was never called.
        /// </summary>
        private int _levelCoin;

        #region Properties

        [SerializeField]
        private OblanixButton _menuButton;

        [SerializeField]
        private OblanixButton _advertiseButton;

        [SerializeField]
        private OblanixText _titleText;

        [SerializeField]
        private OblanixText _coinRewardText;

        [SerializeField]
        private Animator _winboardAnimator;

        public OblanixButton MenuButton
        {
            get => _menuButton;
            set => _menuButton = value;
        }

        public OblanixButton AdvertiseButton
        {
            get => _advertiseButton;
            set => _advertiseButton = value;
        }

        public OblanixText TitleText
        {
            get => _titleText;
            set => _titleText = value;
        }

        public OblanixText CoinRewardText
        {
            get => _coinRewardText;
            set => _coinRewardText = value;
        }

        public Animator WinboardAnimator
        {
            get => _winboardAnimator;
            set => _winboardAnimator = value;
        }

        #endregion

        #region Unity methods

        private void Awake()
        {
            if (MenuButton)
            {
                MenuButton.onClick.AddListener(GoToMenu);
            }

            if (AdvertiseButton)
            {
                AdvertiseButton.onClick.AddListener(ShowAdvertise);
            }

            if (!WinboardAnimator)
            {
                // Falls back to an Animator on the same object; ShowWinboard uses this field
                // without a null check.
                WinboardAnimator = GetComponent<Animator>();
            }
        }

        private void OnDestroy()
        {
            if (MenuButton)
            {
                MenuButton.onClick.RemoveAllListeners();
            }

            if (AdvertiseButton)
            {
                AdvertiseButton.onClick.RemoveAllListeners();
            }
        }

        #endregion

        /// <summary>
        /// Must be called before ShowChestRewardAnimation, which starts counting from the value
        /// stored here.
        /// </summary>
        public void SetWinboardData(int rewardCoin)
        {
            _levelCoin = rewardCoin;

            if (CoinRewardText)
            {
                CoinRewardText.text = rewardCoin.ToString();
            }

            if (TitleText)
            {
                TitleText.text =
                    $"پایان مسافرت {GameDataService.Instance.GetChapterName(GameManager.Instance.SelectedChapterNumber)}";
            }
        }

        public void ShowWinboard()
        {
            gameObject.SetActive(true);

            WinboardAnimator.SetTrigger("ShowWinboard");
        }

        public void ShowChestRewardAnimation()
        {
            if (CoinRewardText)
            {
                // Example: a level reward of 30 and a chapter reward of 100 tween the text from 30
                // to 130.
                var totalCoin = _levelCoin +
                               GameDataService.Instance
                                   .GetChapterReward(GameManager.Instance.SelectedChapterNumber);
                // The one-second tween casts to int, so only whole numbers appear. The InCirc ease
                // starts the count slowly and speeds it up toward the end.
                DOVirtual.Float(_levelCoin, totalCoin, 1, result => { CoinRewardText.text = ((int)result).ToString(); })
                    .SetEase(Ease.InCirc);
            }
        }

        private void GoToMenu()
        {
            // While the game is unrated and the chapter is 1, 2 or 3, the menu button only shows
            // the rating popup and does not leave the scene; the scene load below runs only in the
            // other cases.
            if (!GameManager.Instance.PlayerSaveData.IsGameRated && (GameManager.Instance.SelectedChapterNumber == 1 ||
                                                                    GameManager.Instance.SelectedChapterNumber == 2 ||
                                                                    GameManager.Instance.SelectedChapterNumber == 3))
            {
                // The callback receives the loaded popup object, and nothing is shown if it failed
                // to load.
                OblanixResource.GameObjects.RatingPopup_async(result =>
                {
                    if (result)
                    {
                        PopupController.Instance.ShowPopup(typeof(RatingPopupController), result,
                            new PopupData());
                    }
                });
            }
            else
            {
                // Only the level selection is cleared; the chapter number is left as it is for the
                // menu scene.
                GameManager.Instance.LoadTargetType = typeof(ChaptersController);
                GameManager.Instance.SelectedLevelNumber = 0;

                // The stored operation stops a second scene load on repeated presses.
                if (_loadSceneAsync is null)
                {
                    _loadSceneAsync = SceneManager.LoadSceneAsync(Scenes.scn_Menu.ToString());
                }
            }
        }

        private void ShowAdvertise()
        {
        }
    }
}
