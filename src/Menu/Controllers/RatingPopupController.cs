/*
 * Controls the rating popup. Confirm marks the game as rated in the player's save data, records a
 * coin change tagged "RateGame" and calls OblanixRate before returning to the menu. Deny returns
 * to the menu without any of those steps. Both paths go through GoToMenu, which tells GameManager
 * to open ChaptersController at level 0 and then starts loading the menu scene asynchronously.
 */
using DataServices;
using Contracts;
using Infrastructure;
using JetBrains.Annotations;
using Messaging.Hub.Providers;
using Models;
using Menu.ViewModels;
using Utilities;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Menu.Controllers
{
    public class RatingPopupController : ControllerBase, IPopupController
    {
        #region fields

        /// <summary>
        /// Non-null once the menu scene load has begun. Confirm, Deny and GoToMenu all check it, so
        /// only the first button press has any effect and the scene load starts at most once per
        /// instance.
        /// </summary>
        private AsyncOperation _loadSceneAsync;

        #endregion

        #region properties

        protected internal override bool IsPopup { get; set; } = true;

        #endregion

        #region methods

        protected internal override bool IsSingleView { [UsedImplicitly] get; set; }

        public System.Action InitializePopupAction { get; set; }

        /// <summary>
        /// Ignores popupData entirely and only raises InitializePopupAction when a handler is set.
        /// </summary>
        public void InitializePopup(PopupData popupData)
        {
            this.InitializePopupAction?.Invoke();
        }

        private void GoToMenu()
        {
            Singleton<GameManager>.Instance.LoadTargetType = typeof (ChaptersController);
            Singleton<GameManager>.Instance.SelectedLevelNumber = 0;

            if (this._loadSceneAsync == null)
            {
                this._loadSceneAsync = SceneManager.LoadSceneAsync(Scenes.scn_Menu.ToString());
            }
        }

        [UsedImplicitly]
        public void Confirm()
        {
            if (this._loadSceneAsync == null)
            {
                Singleton<GameManager>.Instance.PlayerSaveData.IsGameRated = true;
                Singleton<CoinDataService>.Instance.IncreasePlayerCoin(0, "RateGame", true);
                OblanixRate.ShowCafeBazaarRate();
                this.GoToMenu();
            }
        }

        [UsedImplicitly]
        public void Deny()
        {
            if (this._loadSceneAsync == null)
            {
                this.GoToMenu();
            }
        }

        #endregion
    }
}
