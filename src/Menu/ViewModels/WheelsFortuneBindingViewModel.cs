using System.Collections;
using DataServices;
using Extensions;
using Hellmade.Sound;
using Infrastructure;
using Menu.Controllers;
using Models.Constants;
using Packages.M4u.Scripts.Rallenex;
using UnityEngine;
using Utilities;

namespace Menu.ViewModels
{
    /// <summary>
    /// Daily wheel of fortune: one spin pays a random reward, shows it, then returns to the main
    /// menu.
    /// </summary>
    public class WheelsFortuneBindingViewModel : OblanixViewModel<WheelsFortuneController>
    {
        #region Binding Parameters

        private readonly OblanixProp<bool> _isSpinning = new OblanixProp<bool>();
        private readonly OblanixProp<bool> _showReward = new OblanixProp<bool>();
        private readonly OblanixProp<Sprite> _rewardImage = new OblanixProp<Sprite>();
        private readonly OblanixProp<int> _rewardCount = new OblanixProp<int>();

        #endregion

        #region Binding Properties

        public bool IsSpinning
        {
            get => _isSpinning.Value;
            set => _isSpinning.Value = value;
        }

        public bool ShowReward
        {
            get => _showReward.Value;
            set => _showReward.Value = value;
        }

        public Sprite RewardImage
        {
            get => _rewardImage.Value;
            set => _rewardImage.Value = value;
        }

        public int RewardCount
        {
            get => _rewardCount.Value;
            set => _rewardCount.Value = value;
        }

        #endregion

        #region Methods

        protected override void Awake()
        {
            base.Awake();
            Controller.OnIsShownChanged = OnIsShownChanged;
        }

        private void OnIsShownChanged(bool isShown, object data)
        {
            if (!isShown) return;

            // GameDataService saved the day's spin before this screen was shown; each show allows
            // one spin.
            IsSpinning = false;
            ShowReward = false;
        }

        /// <summary>
        /// The reward is paid when the spin starts and shown when it stops, 3 seconds later; 2
        /// seconds after that the main menu opens.
        /// </summary>
        private IEnumerator Spin()
        {
            var rewardType = (WheelsFortuneRewardType) Random.Range(1, 5);
            var rewardCount = rewardType == WheelsFortuneRewardType.Coin ? 50 : 1;
            switch (rewardType)
            {
                case WheelsFortuneRewardType.Coin:
                    CoinDataService.Instance.IncreasePlayerCoin(rewardCount, "WheelsFortune", true);
                    break;
                case WheelsFortuneRewardType.SimpleHint:
                    Singleton<GameDataService>.Instance.IncreaseSimpleHint(rewardCount);
                    break;
                case WheelsFortuneRewardType.MultiHint:
                    Singleton<GameDataService>.Instance.IncreaseMultiHint(rewardCount);
                    break;
                case WheelsFortuneRewardType.AdvanceHint:
                    Singleton<GameDataService>.Instance.IncreaseAdvanceHint(rewardCount);
                    break;
            }

            IsSpinning = true;
            OblanixResource.AudioClips.spinner_async(clip =>
            {
                if (clip) Singleton<OblanixSoundManager>.Instance.StartPlay(clip, Audio.AudioType.UiSound);
            });
            yield return new WaitForSeconds(3f);

            IsSpinning = false;
            RewardImage = rewardType.GetSprite();
            RewardCount = rewardCount;
            ShowReward = true;
            OblanixResource.AudioClips.reward_spinner_async(clip =>
            {
                if (clip) Singleton<OblanixSoundManager>.Instance.StartPlay(clip, Audio.AudioType.UiSound);
            });
            yield return new WaitForSeconds(2f);

            Controller.ShowView(typeof(MainMenuController), null);
        }

        /// <summary>
        /// Empty: the day's spin is already used up, so leaving is only by spinning.
        /// </summary>
        protected override void OnBackPressed()
        {
        }

        #endregion

        #region Events

        public void OnSpinButtonClickEvent()
        {
            // Spinning, or its reward shown: this show's spin is used.
            if (IsSpinning || ShowReward) return;

            StartCoroutine(Spin());
        }

        #endregion
    }
}
