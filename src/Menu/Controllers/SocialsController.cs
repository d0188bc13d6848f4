/*
 * Rewards the player for social actions and rewarded ads. Each one-off action (sharing, visiting
 * the two social links, rating) checks and sets its own PlayerSaveData flag before granting coins
 * through CoinDataService. The reward is therefore given once, while the action itself can repeat.
 * This controller's ad handlers only run after InitialiseAdvertise has set them as
 * AdvertiseController's error and reward callbacks. ShowAdvertise always requests the Coin action.
 */
using Contracts;
using Controllers;
using DataServices;
using Infrastructure;
using JetBrains.Annotations;
using Messaging.Hub.Providers;
using Models.Constants;
using Models;
using Menu.ViewModels;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using Utilities;

namespace Menu.Controllers
{
    public class SocialsController : ControllerBase
    {
        #region methods

        protected internal override bool IsSingleView { [UsedImplicitly] get; set; } = true;
        protected internal override bool IsPopup { get; set; }

        /// <summary>
        /// Logs the ad error, then loads and shows the info popup with a fixed error text.
        /// </summary>
        private void ShowAdvertiseError(string message)
        {
            Debug.LogError(message);
            OblanixResource.GameObjects.InfoPopup_async((result) =>
            {
                PopupController.Instance.ShowPopup(typeof(InfoPopupController), result, new PopupData { Data = "خطا هنگام نمایش ویدئو تبلیغاتی" });
            });
        }

        [UsedImplicitly]
        public void InitialiseAdvertise()
        {
            // Replaces any callbacks set earlier, so whichever controller called this last
            // receives ad results.
            AdvertiseController.Instance.OnError = this.ShowAdvertiseError;
            AdvertiseController.Instance.OnReward = this.GiveAdvertiseReward;
        }

        /// <summary>
        /// Only AdvertiseAction.Coin is rewarded, with 10 coins tagged "WatchAdvertise"; any other
        /// action grants nothing.
        /// </summary>
        private void GiveAdvertiseReward(AdvertiseAction advertiseAction)
        {
            if (advertiseAction == AdvertiseAction.Coin)
            {
                Singleton<CoinDataService>.Instance.IncreasePlayerCoin(10, "WatchAdvertise", true);
            }
        }

        public void ShowAdvertise()
        {
            AdvertiseController.Instance.ShowAd(AdvertiseAction.Coin);
        }

        public void ShareGameLink()
        {
            // Only the first share sets IsGameShared and grants 25 coins; later calls skip the
            // reward.
            if (!Singleton<GameManager>.Instance.PlayerSaveData.IsGameShared)
            {
                Singleton<GameManager>.Instance.PlayerSaveData.IsGameShared = true;
                Singleton<CoinDataService>.Instance.IncreasePlayerCoin(25, "Socials", true);
            }

            var url = Application.streamingAssetsPath;

            // On SDK versions above 24, the "jar:file:" scheme in the streaming assets path is
            // replaced by "jar:content:". The original path and the resulting url are then both
            // logged.
            if (AndroidVersion.SdkInt > 24)
            {
                url = Application.streamingAssetsPath.Replace("jar:file:", "jar:content:");
            }

            Debug.LogError(Application.streamingAssetsPath);
            Debug.LogError(url);
        }

        public void OpenInstagramLink()
        {
            // Same once-only pattern as sharing: 25 coins tagged "Socials" on the first visit,
            // while the fixed URL opens on every call.
            if (!Singleton<GameManager>.Instance.PlayerSaveData.IsInstagramVisited)
            {
                Singleton<GameManager>.Instance.PlayerSaveData.IsInstagramVisited = true;
                Singleton<CoinDataService>.Instance.IncreasePlayerCoin(25, "Socials", true);
            }

            Application.OpenURL("https://www.instagram.com/samplegamesstudio");
        }

        public void OpenTelegramLink()
        {
            if (!Singleton<GameManager>.Instance.PlayerSaveData.IsTelegramVisited)
            {
                Singleton<GameManager>.Instance.PlayerSaveData.IsTelegramVisited = true;
                Singleton<CoinDataService>.Instance.IncreasePlayerCoin(25, "Socials", true);
            }

            Application.OpenURL("https://t.me/SampleGamesStudio");
        }

        public void OpenRateGameLink()
        {
            // IsGameRated is the same flag RatingPopupController.Confirm sets. After rating
            // through that popup, this method skips its coin call but still calls OblanixRate.
            if (!Singleton<GameManager>.Instance.PlayerSaveData.IsGameRated)
            {
                Singleton<GameManager>.Instance.PlayerSaveData.IsGameRated = true;
                Singleton<CoinDataService>.Instance.IncreasePlayerCoin(0, "RateGame", true);
            }

            OblanixRate.ShowCafeBazaarRate();
        }

        #endregion
    }
}
