/*
 * Drives the main menu. Start begins the menu music, and OnDestroy stops all music. The public
 * methods open the views and popups that lead out of the menu: the wheel of fortune, the daily
 * challenge (with a loading indicator and a retry popup on failure), the tutorial or welcome
 * popup, and the phone. Other views are opened through ShowView and PopupController. The loading
 * indicator is reported through SetDailyChallengeLoadingVisibilityAction.
 */
using System;
using Contracts;
using Controllers;
using DataServices;
using SytaVel;
using Infrastructure;
using Messaging.Hub.Providers;
using Menu.ViewModels;
using Models;
using UnityEngine;
using Utilities;

namespace Menu.Controllers
{
    public class MainMenuController : ControllerBase
    {
        protected internal override bool IsSingleView { get; set; } = true;

        protected internal override bool IsPopup { get; set; }

        /// <summary>
        /// Set by the view side and called with true while daily challenges load and with false
        /// once the service answers, whether it succeeded or failed.
        /// </summary>
        public Action<bool> SetDailyChallengeLoadingVisibilityAction { get; set; }
        
        private void Start()
        {
            // The clip loads asynchronously, and playback starts only if the loaded clip is
            // non-null.
            OblanixResource.AudioClips.mainMenu_async((mainMenu) =>
            {
                if (mainMenu)
                {
                    Singleton<OblanixSoundManager>.Instance.StartPlay(mainMenu, Hellmade.Sound.Audio.AudioType.Music, true, 0.6f, null, null);
                }
            });
        }

        /// <summary>
        /// Stops every music track with a fade argument of 0 when the menu object is destroyed.
        /// </summary>
        private void OnDestroy()
        {
            Singleton<OblanixSoundManager>.Instance.StopAllMusic(0f);
        }

        public void CheckForWheelsFortune()
        {
            // A true result opens the wheel of fortune. A false result falls through to
            // GameManager.CheckSoldatroAdvertise, so only one of the two happens per call.
            Singleton<GameDataService>.Instance.GetWheelsFortune((result) =>
            {
                if (result)
                {
                    ShowWheelsFortune();
                }
                else
                {
                    Singleton<GameManager>.Instance.CheckSoldatroAdvertise();
                }
            });
        }

        public void LoadDailyChallenge()
        {
            // The indicator is shown before the request and hidden first thing in the callback, so
            // it is cleared on both success and failure.
            SetDailyChallengeLoadingVisibilityAction?.Invoke(true);

            Singleton<DailyChallengeDataService>.Instance.LoadDailyChallenges((success, realTime, message) =>
            {
                SetDailyChallengeLoadingVisibilityAction?.Invoke(false);

                if (!success)
                {
                    // On failure, the service message is shown in the error popup.
                    OblanixResource.GameObjects.GetDataErrorPopup_async((result) =>
                    {
                        if (result)
                        {
                            // FirstAction is this same method, so the popup's retry repeats the
                            // whole load, including the loading indicator.
                            PopupController.Instance.ShowPopup(typeof(GetDataErrorPopupController), result, new PopupData()
                            {
                                Data = message,
                                FirstAction = LoadDailyChallenge
                            });
                        }
                    });
                }
                else
                {
                    // realTime from the service is passed as the data for the daily challenge
                    // view.
                    ShowView(typeof(DailyChallengeController), realTime);
                }
            });
        }

        public void ShowTutorial()
        {
            // Players who can use Google Play get the first-login popup. Everyone else gets the
            // welcome popup, and both use TutorialPopupController.
            if (Singleton<GameManager>.Instance.CanUseGooglePlay)
            {
                OblanixResource.GameObjects.FirstLoginPopup_async((result) =>
                {
                    if (result)
                    {
                        PopupController.Instance.ShowPopup(typeof(TutorialPopupController), result, new PopupData());
                    }
                });
            }
            else
            {
                OblanixResource.GameObjects.WelcomePopup_async((result) =>
                {
                    if (result)
                    {
                        // Only the welcome popup sets a SecondAction.
                        PopupController.Instance.ShowPopup(typeof(TutorialPopupController), result, new PopupData()
                        {
                            SecondAction = () =>
                            {
                                // SecondAction sends the ShowTutorialHand command with an empty
                                // message to the channel named after MainMenuBindingViewModel.
                                SimpleMessaging.Instance.SendMessage<string>(
                                    new MessageData<string, string>
                                    {
                                        Command = nameof(MainMenuBindingViewModel.ShowTutorialHand),
                                        Message = string.Empty
                                    }, nameof(MainMenuBindingViewModel));
                            }
                        });
                    }
                });
            }
        }

        public void ShowMobile()
        {
            // Opens the phone through Phone.Activate.
            Phone.Activate();
        }

        void ShowWheelsFortune()
        {
            // The wheel of fortune view opens with null data.
            ShowView(typeof(WheelsFortuneController), null);
        }
    }
}
