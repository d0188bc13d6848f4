/*
 * Drives the board shown after a daily challenge is won. SetWinboardData writes the earned star
 * count into a PlayMaker FSM variable, and ShowWinboard activates the object and plays its show
 * animation. The menu button clears the challenge selection in GameManager and then loads the menu
 * scene. Button listeners are added in Awake and removed in OnDestroy.
 */
using Controllers;
using DataServices;
using Infrastructure;
using Menu.Controllers;
using Models;
using Models.Constants;
using UnityEngine;
using UnityEngine.SceneManagement;
using OblanixComponents;

namespace GameplayScripts
{
    public class DailyChallengeWinboard : MonoBehaviour
    {
        private AsyncOperation _loadSceneAsync;

        #region Properties

        [SerializeField]
        private OblanixButton _menuButton;

        [SerializeField]
        private OblanixButton _advertiseButton;

        [SerializeField]
        private PlayMakerFSM _winboardFsm;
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

        public PlayMakerFSM WinboardFsm
        {
            get => _winboardFsm;
            set => _winboardFsm = value;
        }

        public Animator WinboardAnimator
        {
            get => _winboardAnimator;
            set => _winboardAnimator = value;
        }

        #endregion
        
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
                // RemoveAllListeners also drops any listeners that other code attached to these
                // buttons.
                MenuButton.onClick.RemoveAllListeners();
            }

            if (AdvertiseButton)
            {
                AdvertiseButton.onClick.RemoveAllListeners();
            }
        }

        /// <summary>
        /// Expects an int variable named "StarsCount" on the FSM. Any exception from the lookup or
        /// the assignment is logged instead of propagated, so the board can still be shown.
        /// </summary>
        public void SetWinboardData(int starsCount)
        {
            try
            {
                if (WinboardFsm)
                {
                    WinboardFsm.FsmVariables.FindFsmInt("StarsCount").Value = starsCount;
                }
            }
            catch (System.Exception e)
            {
                Debug.LogError(e.Message);
            }   
        }

        public void ShowWinboard()
        {
            // The object is activated before the trigger is set so the animator is running when it
            // receives it.
            gameObject.SetActive(true);

            WinboardAnimator.SetTrigger("ShowWinboard");
        }

        private void GoToMenu()
        {
            // Resets the selection state in GameManager so no chapter, level or daily-challenge
            // flag is carried into the menu scene.
            GameManager.Instance.LoadTargetType = null;
            GameManager.Instance.SelectedChapterNumber = 0;
            GameManager.Instance.SelectedLevelNumber = 0;
            GameManager.Instance.IsDailyChallenge = false;

            // The stored operation stops a second scene load if the button is pressed again while
            // the first is loading.
            if (_loadSceneAsync is null)
            {
                _loadSceneAsync = SceneManager.LoadSceneAsync(Scenes.scn_Menu.ToString());
            }
        }

        private void ShowAdvertise()
        {
        }
    }
}
