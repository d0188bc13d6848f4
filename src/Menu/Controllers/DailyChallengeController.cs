/*
 * Starts the daily challenge from the menu. It asks DailyChallengeDataService for today's level,
 * then acts on one of three outcomes. If the level was already solved, it shows a toast. If the
 * level is new, it writes the level and the saved words into GameManager and loads the gameplay
 * scene. If no level comes back, it logs the message and shows an info popup.
 */
using Controllers;
using DataServices;
using Extensions;
using GameplayScripts;
using Infrastructure;
using Models;
using UnityEngine;
using UnityEngine.SceneManagement;
using Utilities;

namespace Menu.Controllers
{
    public class DailyChallengeController : ControllerBase
    {
        /// <summary>
        /// Holds the scene load once it has started, so a repeated StartChallenge on the same
        /// instance does not begin a second load.
        /// </summary>
        private AsyncOperation _loadSceneAsync;

        protected internal override bool IsSingleView { get; set; } = true;

        protected internal override bool IsPopup { get; set; }

        public void StartChallenge()
        {
            // The callback returns either a level or a null level together with an error message.
            Singleton<DailyChallengeDataService>.Instance.GetCurrentDayChallenge((crossWordLevel, dailyChallengeSavedWords, isSolvedBefore, message) =>
            {
                if (crossWordLevel != null)
                {
                    // A level that was already solved is not replayed; the player only gets a
                    // toast.
                    if (isSolvedBefore)
                    {
                        ToastController.Instance.ShowToast("قبلاً این چالش را تمام کرده اید!");
                    }
                    else
                    {
                        // Each word's Letters is rebuilt with GetLettersModel(false) before the
                        // level is handed to GameManager.
                        foreach (WordModel wordModel in crossWordLevel.WordModelList)
                        {
                            wordModel.Letters = wordModel.GetLettersModel(false);
                        }

                        // The chapter and level numbers are set to 0 and IsDailyChallenge is set
                        // to true. All GameManager fields are written before the scene load is
                        // requested.
                        Singleton<GameManager>.Instance.DailyLevel = crossWordLevel;
                        Singleton<GameManager>.Instance.IsDailyChallenge = true;
                        Singleton<GameManager>.Instance.SelectedChapterNumber = 0;
                        Singleton<GameManager>.Instance.SelectedLevelNumber = 0;
                        Singleton<GameManager>.Instance.DailyChallengeSavedWords = dailyChallengeSavedWords;
                        Singleton<GameManager>.Instance.ActiveControllerName = nameof(GameplayHud);
                        // ??= requests LoadSceneAsync only while the field is null.
                        _loadSceneAsync ??= SceneManager.LoadSceneAsync(Scenes.scn_Gameplay.ToString());
                    }
                }
                else
                {
                    // When no level comes back, the service's message is only logged; the player
                    // sees a fixed text in an info popup instead.
                    Debug.LogError(message);

                    OblanixResource.GameObjects.InfoPopup_async((popupGameObject) =>
                    {
                        PopupController.Instance.ShowPopup(typeof(InfoPopupController), popupGameObject, new PopupData()
                        {
                            Data = "مرحله ای برای امروز یافت نشد"
                        });
                    });
                }
            });
        }
    }
}
