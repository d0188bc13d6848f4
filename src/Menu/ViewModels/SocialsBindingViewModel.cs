/*
 * Binds the free coins view. Awake hooks OnIsShownChanged to the controller, and each time the
 * view is shown it prepares the advertise and rebuilds the five reward labels from the saved
 * player flags. Each link button calls the controller and then sets its label to the same fixed
 * text that a set flag produces. Closing the view or going back returns to the shop view.
 */
using Packages.M4u.Scripts.Rallenex;
using Controllers;
using Infrastructure;
using Menu.Controllers;
using UnityEngine;

namespace Menu.ViewModels
{
    public class SocialsBindingViewModel : OblanixViewModel<SocialsController>
    {
        private readonly OblanixProp<string> _advertiseReward = new();
        private readonly OblanixProp<string> _shareGameReward = new();
        private readonly OblanixProp<string> _visitInstagramReward = new();
        private readonly OblanixProp<string> _visitTelegramReward = new();
        private readonly OblanixProp<string> _rateGameReward = new();

        public string AdvertiseReward
        {
            get => _advertiseReward.Value;
            set => _advertiseReward.Value = value;
        }
        public string ShareGameReward
        {
            get => _shareGameReward.Value;
            set => _shareGameReward.Value = value;
        }

        public string VisitInstagramReward
        {
            get => _visitInstagramReward.Value;
            set => _visitInstagramReward.Value = value;
        }

        public string VisitTelegramReward
        {
            get => _visitTelegramReward.Value;
            set => _visitTelegramReward.Value = value;
        }

        public string RateGameReward
        {
            get => _rateGameReward.Value;
            set => _rateGameReward.Value = value;
        }

        protected override void Awake()
        {
            base.Awake();
            Controller.OnIsShownChanged = OnIsShownChanged;
        }
        private void OnIsShownChanged(bool isShown, object data)
        {
            if (isShown)
            {
                Controller.InitialiseAdvertise();
                AdvertiseReward = $"{10} سکه";
                // A set flag shows the fixed label. Otherwise the amount is placed before a fixed
                // suffix, so a game that has not been shared shows 25 followed by that suffix.
                ShareGameReward = GameManager.Instance.PlayerSaveData.IsGameShared ? "دریافت شده" : $"{25} سکه";
                VisitInstagramReward = GameManager.Instance.PlayerSaveData.IsInstagramVisited ? "دریافت شده" : $"{25} سکه";
                VisitTelegramReward = GameManager.Instance.PlayerSaveData.IsTelegramVisited ? "دریافت شده" : $"{25} سکه";
                // Rating uses an amount of 0, and the advertise label above is always 10 with no
                // flag check.
                RateGameReward = GameManager.Instance.PlayerSaveData.IsGameRated ? "دریافت شده" : $"{0} سکه";
            }
        }

        public void OnFreeCoinClickEvent()
        {
            Controller.ShowAdvertise();
        }

        public void OnShareGameClickEvent()
        {
            Controller.ShareGameLink();
            // The label changes right after the call, without checking whether the share went
            // through.
            ShareGameReward = "دریافت شده";
        }
        
        public void OnVisitInstagramClickEvent()
        {
            Controller.OpenInstagramLink();
            VisitInstagramReward = "دریافت شده";
        }

        public void OnVisitTelegramClickEvent()
        {
            Controller.OpenTelegramLink();
            VisitTelegramReward = "دریافت شده";
        }

        public void OnRateGameClickEvent()
        {
            Controller.OpenRateGameLink();
            RateGameReward = "دریافت شده";
        }

        public void OnCloseButtonClickEvent()
        {
            OnBackPressed();
        }

        protected override void OnBackPressed()
        {
            // Switches to the shop only while this view is shown and no popup is open, so a back
            // press over a popup leaves this view in place.
            if(IsShown && !PopupController.Instance.IsAnyPopupShown)
                Controller.ShowView(typeof(ShopController), null);
        }
    }
}
