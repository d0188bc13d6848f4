/*
 * Drives the daily challenge screen. When the view is shown it receives a date and has the bound
 * calendar compute its month from that date. It then fills bindable properties for the month and
 * day labels, three star sprites for the selected day, and the bronze, silver and gold monthly
 * badges. Both the Calendar setter and OnIsShownChanged can start the calculation, so it runs
 * whether the calendar is bound or the date arrives later. Both routes refresh labels and badges
 * through SetDateData in the calendar's callback. Claiming a badge grants coins, records the
 * claimed tier in the data service and unlocks the next tier's claim in place.
 */
using System;
using Controllers;
using DataServices;
using Infrastructure;
using Models;
using Models.Constants;
using Menu.Controllers;
using Packages.M4u.Scripts.Rallenex;
using UnityEngine;
using UnityEngine.UI;
using Utilities;

namespace Menu.ViewModels
{
    public class DailyChallengeBindingViewModel : OblanixViewModel<DailyChallengeController>
    {
        #region Binding Parameters

        private readonly OblanixProp<CalendarController> _calendar = new OblanixProp<CalendarController>();
        private readonly OblanixProp<string> _monthName = new OblanixProp<string>();
        private readonly OblanixProp<string> _currentMonthName = new OblanixProp<string>();
        private readonly OblanixProp<string> _dayName = new OblanixProp<string>();
        
        private readonly OblanixProp<Sprite> _firstStar = new OblanixProp<Sprite>();
        private readonly OblanixProp<Sprite> _secondStar = new OblanixProp<Sprite>();
        private readonly OblanixProp<Sprite> _thirdStar = new OblanixProp<Sprite>();
        
        private readonly OblanixProp<bool> _bronzeBadgeActivated = new OblanixProp<bool>();
        private readonly OblanixProp<bool> _silverBadgeActivated = new OblanixProp<bool>();
        private readonly OblanixProp<bool> _goldBadgeActivated = new OblanixProp<bool>();
        
        private readonly OblanixProp<bool> _bronzeBadgeClaimable = new OblanixProp<bool>();
        private readonly OblanixProp<bool> _silverBadgeClaimable = new OblanixProp<bool>();
        private readonly OblanixProp<bool> _goldBadgeClaimable = new OblanixProp<bool>();
        
        private readonly OblanixProp<Animator> _bronzeBadgeAnimator = new OblanixProp<Animator>();
        private readonly OblanixProp<Animator> _silverBadgeAnimator = new OblanixProp<Animator>();
        private readonly OblanixProp<Animator> _goldBadgeAnimator = new OblanixProp<Animator>();
        
        private readonly OblanixProp<bool> _bronzeDescriptionShown = new OblanixProp<bool>();
        private readonly OblanixProp<bool> _silverDescriptionShown = new OblanixProp<bool>();
        private readonly OblanixProp<bool> _goldDescriptionShown = new OblanixProp<bool>();
        
        private readonly OblanixProp<string> _bronzeBadgeStatus = new OblanixProp<string>();
        private readonly OblanixProp<string> _silverBadgeStatus = new OblanixProp<string>();
        private readonly OblanixProp<string> _goldBadgeStatus = new OblanixProp<string>();
        
        private readonly OblanixProp<string> _bronzeBadgeReward = new OblanixProp<string>();
        private readonly OblanixProp<string> _silverBadgeReward = new OblanixProp<string>();
        private readonly OblanixProp<string> _goldBadgeReward = new OblanixProp<string>();

        /// <summary>
        /// The date from the last valid show. It stays null until then, which keeps the Calendar
        /// setter from calculating before any date is known.
        /// </summary>
        private DateTime? _realTime;

        #endregion

        #region Constructor

        #endregion

        #region Binding Properties

        public CalendarController Calendar
        {
            get => _calendar.Value;
            // Assigning a calendar when a date is already stored computes that month at once. A
            // missing calendar or a missing date skips the work.
            set
            {
                _calendar.Value = value;
                if (value && _realTime.HasValue)
                {
                    // The callback's result argument is ignored. The labels are read back from the
                    // calendar's own MonthName, DayName and CurrentMonthName properties.
                    value.CalculateCalendar(_realTime.Value, true, result =>
                    {
                        SetDateData(Calendar.MonthName, Calendar.DayName);
                        CurrentMonthName = Calendar.CurrentMonthName;
                    });
                    // SetStars runs right after the request, not inside the callback. It reads the
                    // calendar's CurrentYear, CurrentMonth and CurrentDay as they stand at that
                    // moment.
                    SetStars();
                }
            }
        }

        public string MonthName
        {
            get => _monthName.Value;
            set => _monthName.Value = value;
        }
        
        public string CurrentMonthName
        {
            get => _currentMonthName.Value;
            set => _currentMonthName.Value = value;
        }
        
        public string DayName
        {
            get => _dayName.Value;
            set => _dayName.Value = value;
        }
        
        public Sprite FirstStar
        {
            get => _firstStar.Value;
            set => _firstStar.Value = value;
        }
        
        public Sprite SecondStar
        {
            get => _secondStar.Value;
            set => _secondStar.Value = value;
        }
        
        public Sprite ThirdStar
        {
            get => _thirdStar.Value;
            set => _thirdStar.Value = value;
        }
        
        public bool BronzeBadgeActivated
        {
            get => _bronzeBadgeActivated.Value;
            set => _bronzeBadgeActivated.Value = value;
        }
        
        public bool SilverBadgeActivated
        {
            get => _silverBadgeActivated.Value;
            set => _silverBadgeActivated.Value = value;
        }
        
        public bool GoldBadgeActivated
        {
            get => _goldBadgeActivated.Value;
            set => _goldBadgeActivated.Value = value;
        }
        
        public bool BronzeBadgeClaimable
        {
            get => _bronzeBadgeClaimable.Value;
            set => _bronzeBadgeClaimable.Value = value;
        }
        
        public bool SilverBadgeClaimable
        {
            get => _silverBadgeClaimable.Value;
            set => _silverBadgeClaimable.Value = value;
        }
        
        public bool GoldBadgeClaimable
        {
            get => _goldBadgeClaimable.Value;
            set => _goldBadgeClaimable.Value = value;
        }
        
        public Animator BronzeBadgeAnimator
        {
            get => _bronzeBadgeAnimator.Value;
            set => _bronzeBadgeAnimator.Value = value;
        }

        public Animator SilverBadgeAnimator
        {
            get => _silverBadgeAnimator.Value;
            set => _silverBadgeAnimator.Value = value;
        }

        public Animator GoldBadgeAnimator
        {
            get => _goldBadgeAnimator.Value;
            set => _goldBadgeAnimator.Value = value;
        }
        
        public bool BronzeDescriptionShown
        {
            get => _bronzeDescriptionShown.Value;
            // Every write fires "ShowDesc" or "HideDesc" on the bound animator, even when the
            // value is unchanged. As a result, the resets in PopulateBadgesData send HideDesc to
            // each bound badge.
            set
            {
                _bronzeDescriptionShown.Value = value;
                if (BronzeBadgeAnimator) BronzeBadgeAnimator.SetTrigger(value ? "ShowDesc" : "HideDesc");
            }
        }

        public bool SilverDescriptionShown
        {
            get => _silverDescriptionShown.Value;
            set
            {
                _silverDescriptionShown.Value = value;
                if (SilverBadgeAnimator) SilverBadgeAnimator.SetTrigger(value ? "ShowDesc" : "HideDesc");
            }
        }

        public bool GoldDescriptionShown
        {
            get => _goldDescriptionShown.Value;
            set
            {
                _goldDescriptionShown.Value = value;
                if (GoldBadgeAnimator) GoldBadgeAnimator.SetTrigger(value ? "ShowDesc" : "HideDesc");
            }
        }
        
        public string BronzeBadgeStatus
        {
            get => _bronzeBadgeStatus.Value;
            set => _bronzeBadgeStatus.Value = value;
        }
        
        public string SilverBadgeStatus
        {
            get => _silverBadgeStatus.Value;
            set => _silverBadgeStatus.Value = value;
        }

        
        public string GoldBadgeStatus
        {
            get => _goldBadgeStatus.Value;
            set => _goldBadgeStatus.Value = value;
        }
        
        public string BronzeBadgeReward
        {
            get => _bronzeBadgeReward.Value;
            set => _bronzeBadgeReward.Value = value;
        }

        public string SilverBadgeReward
        {
            get => _silverBadgeReward.Value;
            set => _silverBadgeReward.Value = value;
        }
        
        public string GoldBadgeReward
        {
            get => _goldBadgeReward.Value;
            set => _goldBadgeReward.Value = value;
        }

        #endregion

        #region Methods

        protected override void Awake()
        {
            // Stars show the placeholder sprite until SetStars chooses active or inactive ones.
            FirstStar = GameManager.Instance.NoImageSprite;
            SecondStar = GameManager.Instance.NoImageSprite;
            ThirdStar = GameManager.Instance.NoImageSprite;
            base.Awake();
            // This is an assignment, so it replaces any show handler the controller already held.
            Controller.OnIsShownChanged = OnIsShownChanged;
            
            // These labels are fixed text. The claim handlers pass their own literal amounts (150,
            // 250, 350), so changing a reward means changing both places.
            BronzeBadgeReward = 150.ToString();
            SilverBadgeReward = 250.ToString();
            GoldBadgeReward = 350.ToString();
        }

        /// <summary>
        /// Acts only on shows. Null data or data of any type other than DateTime sends the user
        /// back to the main menu and leaves the stored date as it was.
        /// </summary>
        private void OnIsShownChanged(bool isShown, object data)
        {
            if (!isShown) return;

            if (data == null)
            {
                Controller.ShowView(typeof(MainMenuController), null);
                return;
            }

            if (data is not DateTime time)
            {
                Controller.ShowView(typeof(MainMenuController), null);
                return;
            }

            // The date is stored before the calendar check, so a calendar bound later still gets
            // it through the Calendar setter.
            _realTime = time;
            if (Calendar)
            {
                Calendar.CalculateCalendar(_realTime.Value, true, result =>
                {
                    SetDateData(Calendar.MonthName, Calendar.DayName);
                    CurrentMonthName = Calendar.CurrentMonthName;
                });
                SetStars();
            }
            
            //Tutorial
            if (GameManager.Instance.PlayerSaveData.PlayerDailyChallenges.Count <= 0)
            {
                // An empty list of saved daily challenges starts the tutorial. The prefab loads
                // asynchronously, and the popup opens only if loading returned an object.
                OblanixResource.GameObjects.TutorialDailyMenu_async(result =>
                {
                    if(result) PopupController.Instance.ShowPopup(typeof(TutorialPopupController), result, new PopupData());
                });
            }
        }

        protected override void OnBackPressed()
        {
            // Back leaves for the main menu only while this view is shown and no popup is open.
            // Otherwise the press is ignored here.
            if (IsShown && !PopupController.Instance.IsAnyPopupShown) Controller.ShowView(typeof(MainMenuController), null);
        }

        /// <summary>
        /// The shared refresh after any calendar change. It updates both labels, then recomputes
        /// every badge field for the calendar's Year and Month.
        /// </summary>
        private void SetDateData(string month, string day)
        {
            MonthName = month;
            DayName = day;
            PopulateBadgesData();
        }

        private void SetStars()
        {
            // Maps the day's star count to three sprites. A count of 2 gives active, active,
            // inactive; 0 gives all inactive; 3 or more gives all active.
            var starCount = Singleton<DailyChallengeDataService>.Instance.GetDailyChallengeStarsCount(Calendar.CurrentYear, Calendar.CurrentMonth, Calendar.CurrentDay);
            FirstStar = starCount > 0 ? OblanixResource.Sprites.spr_DailyChallengeActiveStar : OblanixResource.Sprites.spr_DailyChallengeInactiveStar;
            SecondStar = starCount > 1 ? OblanixResource.Sprites.spr_DailyChallengeActiveStar : OblanixResource.Sprites.spr_DailyChallengeInactiveStar;
            ThirdStar = starCount > 2 ? OblanixResource.Sprites.spr_DailyChallengeActiveStar : OblanixResource.Sprites.spr_DailyChallengeInactiveStar;
        }

        /// <summary>
        /// Badges are thresholds on the month's total stars: 30 for bronze, 60 for silver and 80
        /// for gold, each nested in the one below. A badge is claimable only when it is active and
        /// the stored claim number equals its tier index (0, 1, 2). For example, 65 stars with
        /// claim number 0 makes bronze active and claimable, silver active but not yet claimable,
        /// and gold inactive.
        /// </summary>
        private void PopulateBadgesData()
        {
            // Each repopulation starts with all descriptions hidden. The claim flags are cleared
            // so that tiers below their threshold stay false.
            BronzeDescriptionShown = false;
            SilverDescriptionShown = false;
            GoldDescriptionShown = false;

            BronzeBadgeClaimable = false;
            SilverBadgeClaimable = false;
            GoldBadgeClaimable = false;
            
            var starCount = Singleton<DailyChallengeDataService>.Instance.GetStarsOfMonth(Calendar.Year, Calendar.Month);
            var claimNumber = Singleton<DailyChallengeDataService>.Instance.GetClaimedBadgeNumber(Calendar.Year, Calendar.Month);

            // The status text is the month total over each threshold. For example, 45 stars gives
            // 45/30, 45/60 and 45/80.
            BronzeBadgeStatus = $"{starCount}/30";
            SilverBadgeStatus = $"{starCount}/60";
            GoldBadgeStatus = $"{starCount}/80";

            if (starCount >= 30)
            {
                BronzeBadgeActivated = true;
                BronzeBadgeClaimable = claimNumber == 0;
                
                if (starCount >= 60)
                {
                    SilverBadgeActivated = true;
                    SilverBadgeClaimable = claimNumber == 1;

                    if (starCount >= 80)
                    {
                        GoldBadgeActivated = true;
                        GoldBadgeClaimable = claimNumber == 2;
                    }
                    else
                    {
                        GoldBadgeActivated = false;
                    }
                }
                else
                {
                    SilverBadgeActivated = false;
                    GoldBadgeActivated = false;
                }
            }
            else
            {
                BronzeBadgeActivated = false;
                SilverBadgeActivated = false;
                GoldBadgeActivated = false;
            }
        }

        #endregion

        #region Events

        public void OnNextMonthButtonClickEvent()
        {
            // Month navigation refreshes labels and badges in the callback. It touches neither the
            // stars nor CurrentMonthName, which keep their values from the last show.
            if (Calendar) Calendar.OnNextMonthClick.Invoke(result => SetDateData(Calendar.MonthName, Calendar.DayName));
        }

        public void OnPreviousMonthButtonClickEvent()
        {
            if (Calendar)
                Calendar.OnPreviousMonthClick.Invoke(result => SetDateData(Calendar.MonthName, Calendar.DayName));
        }

        public void OnBackButtonClickEvent()
        {
            OnBackPressed();
        }

        public void OnInfoButtonClickEvent()
        {
            // Reopens the same tutorial popup as a first visit, whatever the saved challenge
            // count.
            OblanixResource.GameObjects.TutorialDailyMenu_async(result =>
            {
                if (result)
                    PopupController.Instance.ShowPopup(typeof(TutorialPopupController), result, new PopupData());
            });
        }

        public void OnStartChallengeClickEvent()
        {
            Controller.StartChallenge();
        }

        public void OnBronzeBadgeClickEvent()
        {
            // Toggling the flag also fires the matching animator trigger through the property
            // setter.
            BronzeDescriptionShown = !BronzeDescriptionShown;
        }

        public void OnSilverBadgeClickEvent()
        {
            SilverDescriptionShown = !SilverDescriptionShown;
        }

        public void OnGoldBadgeClickEvent()
        {
            GoldDescriptionShown = !GoldDescriptionShown;
        }

        /// <summary>
        /// Bronze is paid only when it is active and claimable. The flag is cleared first, so a
        /// repeated tap hits the guard and cannot pay twice. Storing claim number 1 and copying
        /// SilverBadgeActivated into SilverBadgeClaimable matches what PopulateBadgesData computes
        /// for claim number 1. Silver is therefore claimable at once if the month already has 60
        /// stars.
        /// </summary>
        public void OnClaimBronzeRewardClickEvent()
        {
            if (!BronzeBadgeActivated || !BronzeBadgeClaimable) return;
            
            BronzeBadgeClaimable = false;
            
            Singleton<CoinDataService>.Instance.IncreasePlayerCoin(150, "BronzeMedal", false);
            Singleton<DailyChallengeDataService>.Instance.SetClaimedBadgeNumber(Calendar.Year, Calendar.Month, 1); // Claim Bronze
            SilverBadgeClaimable = SilverBadgeActivated;
            
            // The coin effect is parented under this badge's animator transform. Nothing spawns if
            // loading returned no object.
            OblanixResource.GameObjects.CoinsEffect_async(result =>
            {
                if(result) Instantiate(result, BronzeBadgeAnimator.transform);
            });
        }

        /// <summary>
        /// The same sequence as bronze, one tier up. It records claim number 2 and lets gold become
        /// claimable if gold is already active.
        /// </summary>
        public void OnClaimSilverRewardClickEvent()
        {
            if (!SilverBadgeActivated || !SilverBadgeClaimable) return;
            
            SilverBadgeClaimable = false;
            
            Singleton<CoinDataService>.Instance.IncreasePlayerCoin(250, "SilverMedal", false);
            Singleton<DailyChallengeDataService>.Instance.SetClaimedBadgeNumber(Calendar.Year, Calendar.Month, 2); // Claim Silver
            GoldBadgeClaimable = GoldBadgeActivated;
            
            OblanixResource.GameObjects.CoinsEffect_async(result =>
            {
                if(result) Instantiate(result, SilverBadgeAnimator.transform);
            });
        }
        
        /// <summary>
        /// Records claim number 3. No claimable check in PopulateBadgesData matches 3, so no badge
        /// in that month is claimable again.
        /// </summary>
        public void OnClaimGoldRewardClickEvent()
        {
            if (!GoldBadgeActivated || !GoldBadgeClaimable) return;
            
            GoldBadgeClaimable = false;
            
            Singleton<CoinDataService>.Instance.IncreasePlayerCoin(350, "GoldMedal", false);
            Singleton<DailyChallengeDataService>.Instance.SetClaimedBadgeNumber(Calendar.Year, Calendar.Month, 3); // Claim Gold
            
            OblanixResource.GameObjects.CoinsEffect_async(result =>
            {
                if(result) Instantiate(result, GoldBadgeAnimator.transform);
            });
        }
        
        #endregion
    }
}
