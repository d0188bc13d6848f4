/*
 * Win panel shown after a level: SetWinboardData writes the coin reward, ShowWinboard activates
 * the object and fires its show animation, and the buttons either advance or return to the menu
 * scene. The next-level path waits one second, then either loads the menu's chapter list when the
 * chapter is finished, or increments the selected level and invokes StartNextLevelAction so the
 * caller can set up the next level. Both paths store the scene load in one field, so repeated
 * clicks start at most one menu load per winboard.
 */
using System;
using System.Collections;
using DataServices;
using Infrastructure;
using Models;
using Models.Constants;
using OblanixComponents;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using Utilities;

namespace GameplayScripts
{
    public class NormalWinboard : MonoBehaviour
    {
        private AsyncOperation _loadSceneAsync;
        [SerializeField] private OblanixButton _nextLevelButton;
        [SerializeField] private OblanixButton _menuButton;
        [SerializeField] private OblanixButton _advertiseButton;
        [SerializeField] private OblanixText _coinRewardText;
        [SerializeField] private Animator _winboardAnimator;

        /// <summary>
        /// Invoked only when the next level stays in the same chapter, after SelectedLevelNumber
        /// has already been incremented.
        /// </summary>
        public Action StartNextLevelAction { get; set; }


        public OblanixButton NextLevelButton
        {
            get => _nextLevelButton;
            set => _nextLevelButton = value;
        }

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

        private void Awake()
        {
            if (NextLevelButton)
            {
                NextLevelButton.onClick.AddListener(StartNextLevel);
            }

            if (MenuButton)
            {
                MenuButton.onClick.AddListener(GoToMenu);
            }

            if (AdvertiseButton)
            {
                AdvertiseButton.onClick.AddListener(ShowAdvertise);
            }

            // Falls back to an Animator on this same object when none is assigned; ShowWinboard
            // uses it without a null check.
            if (!WinboardAnimator)
            {
                WinboardAnimator = GetComponent<Animator>();
            }
        }

        private void OnDestroy()
        {
            if (NextLevelButton)
            {
                // RemoveAllListeners also drops any listeners other code added to these buttons.
                NextLevelButton.onClick.RemoveAllListeners();
            }

            if (MenuButton)
            {
                MenuButton.onClick.RemoveAllListeners();
            }

            if (AdvertiseButton)
            {
                AdvertiseButton.onClick.RemoveAllListeners();
            }
        }

        public void SetWinboardData(int rewardCoin)
        {
            if (CoinRewardText)
            {
                CoinRewardText.text = rewardCoin.ToString();
            }
        }

        public void ShowWinboard()
        {
            gameObject.SetActive(true);
            WinboardAnimator.SetTrigger("ShowWinboard");
        }

        private void StartNextLevel()
        {
            // The advertise check runs at once on click, before the one-second delay.
            GameManager.Instance.CheckGlimAdvertise();
            StartCoroutine(StartNextLevelWithDelay());
        }

        private IEnumerator StartNextLevelWithDelay()
        {
            yield return new WaitForSeconds(1f);
            // Checked after the delay, so it reflects game data at that moment rather than at
            // click time.
            var lastLevelOfChapter = GameDataService.Instance.IsLastLevelOfChapter();
            if (lastLevelOfChapter)
            {
                GameManager.Instance.LoadTargetType = typeof(Menu.Controllers.ChaptersController);
                // The level number is reset to 0 before leaving for the menu, on this path and in
                // GoToMenu alike.
                GameManager.Instance.SelectedLevelNumber = 0;
                _loadSceneAsync ??= SceneManager.LoadSceneAsync(Scenes.scn_Menu.ToString());
            }
            else
            {
                GameManager.Instance.SelectedLevelNumber++;
                StartNextLevelAction?.Invoke();
                // The board hides itself after the callback, leaving the current scene loaded for
                // the next level.
                gameObject.SetActive(false);
            }
        }

        private void GoToMenu()
        {
            var lastLevelOfChapter = GameDataService.Instance.IsLastLevelOfChapter();
            // A finished chapter sends the menu to the chapter list; otherwise the menu opens on
            // the level list.
            if (lastLevelOfChapter)
            {
                GameManager.Instance.LoadTargetType = typeof(Menu.Controllers.ChaptersController);
            }
            else
            {
                GameManager.Instance.LoadTargetType = typeof(Menu.Controllers.LevelsController);
            }

            GameManager.Instance.SelectedLevelNumber = 0;
            _loadSceneAsync ??= SceneManager.LoadSceneAsync(Scenes.scn_Menu.ToString());
        }

        private void ShowAdvertise()
        {
        }
    }
}
