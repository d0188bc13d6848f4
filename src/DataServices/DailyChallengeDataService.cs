/*
 * Loads one month of crossword levels for the daily challenge, either from a locally stored copy
 * or from a level server, and keeps the player's per-day progress, try counts, stars and claimed
 * badges in the shared PlayerSaveData of GameManager. The current date comes from TimeController
 * and is converted to Persian calendar year, month and day. LoadDailyChallenges must complete
 * first, because it sets the year and month fields and fills the month's level list.
 * GetCurrentDayChallenge then sets the day and creates the progress record that the try-count and
 * solve methods look up. Those methods find today's record by matching the stored year, month and
 * day fields.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Infrastructure;
using Models;
using Models.Constants;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.Networking;
using Utilities;
namespace DataServices
{
    public class DailyChallengeDataService : Singleton<DailyChallengeDataService>
    {
        /// <summary>
        /// Year and month are set only in LoadDailyChallenges; until that callback succeeds they
        /// stay 0 and every lookup by date matches nothing.
        /// </summary>
        private int _year;
        private int _month;
        /// <summary>
        /// Set only in GetCurrentDayChallenge, so SetTryCount and SolveDailyChallenge find no
        /// record before that call.
        /// </summary>
        private int _day;
        /// <summary>
        /// Starts empty, so a lookup made before LoadDailyChallenges succeeds gives a null level.
        /// </summary>
        private List<CrossWordLevel> _monthChallenges = new List<CrossWordLevel>();
        private readonly PersianCalendar _persian = new PersianCalendar();

        /// <summary>
        /// Callback receives today's level, or null if the month list has no entry for that day,
        /// along with the saved words, the solved flag and a message. On a failed time fetch it
        /// receives nulls, false and the time service's message.
        /// </summary>
        public void GetCurrentDayChallenge(Action<CrossWordLevel, DailyChallengeSavedWords, bool, string> callback)
        {
            Singleton<TimeController>.Instance.GetRealTimeDate((date, message) =>
            {
                if (date != null)
                {
                    // The day must be set before GetSavedWords, which compares stored words
                    // against it; year and month are reused from the last load.
                    _day = _persian.GetDayOfMonth(date.Value);
                    var savedWords = GetSavedWords();
                    var newPlayerSolvedChallenge = new PlayerDailyChallenge
                    {
                        Year = _year,
                        Month = _month,
                        Day = _day,
                        Solved = false,
                        TryCount = 0
                    };
                    // When no record exists for today, a fresh unsolved one with zero tries is
                    // added to the save data. It stays in memory here and is written only by a
                    // later SaveProgress, for example from SetTryCount.
                    var playerSolvedChallenge = Singleton<GameManager>.Instance.PlayerSaveData.PlayerDailyChallenges.FirstOrDefault(x => x.Year == _year && x.Month == _month && x.Day == _day);
                    if (playerSolvedChallenge != null)
                    {
                        newPlayerSolvedChallenge = playerSolvedChallenge;
                    }
                    else
                    {
                        Singleton<GameManager>.Instance.PlayerSaveData.PlayerDailyChallenges.Add(newPlayerSolvedChallenge);
                    }
                    callback(_monthChallenges.FirstOrDefault(x => x.Day == _day), savedWords, newPlayerSolvedChallenge.Solved, StaticValues.ErrorMessage(103));
                }
                else
                {
                    callback(null, null, false, message);
                }
            });
        }

        public int GetCurrentYear()
        {
            return _year;
        }

        public int GetCurrentMonth()
        {
            return _month;
        }

        public int GetCurrentDay()
        {
            return _day;
        }

        /// <summary>
        /// Returns 0 when today has no record, such as before GetCurrentDayChallenge has run.
        /// </summary>
        public int GetTryCount()
        {
            var playerSolvedChallenge = Singleton<GameManager>.Instance.PlayerSaveData.PlayerDailyChallenges.FirstOrDefault(x => x.Year == _year && x.Month == _month && x.Day == _day);
            if (playerSolvedChallenge != null)
            {
                return playerSolvedChallenge.TryCount;
            }
            return 0;
        }

        /// <summary>
        /// Does nothing, and saves nothing, if today's record has not been created yet.
        /// </summary>
        public void SetTryCount(int tryCount)
        {
            var playerSolvedChallenge = Singleton<GameManager>.Instance.PlayerSaveData.PlayerDailyChallenges.FirstOrDefault(x => x.Year == _year && x.Month == _month && x.Day == _day);
            if (playerSolvedChallenge != null)
            {
                playerSolvedChallenge.TryCount = tryCount;
                Singleton<GameDataService>.Instance.SaveProgress();
            }

        }

        /// <summary>
        /// Marks today's record solved and stores the stars for the given tries before saving. Like
        /// SetTryCount, it is silently skipped when the record is missing.
        /// </summary>
        public void SolveDailyChallenge(int tryCount)
        {
            var playerSolvedChallenge = Singleton<GameManager>.Instance.PlayerSaveData.PlayerDailyChallenges.FirstOrDefault(x => x.Year == _year && x.Month == _month && x.Day == _day);
            if (playerSolvedChallenge != null)
            {
                playerSolvedChallenge.Solved = true;
                playerSolvedChallenge.StarsCount = GetStarsCount(tryCount);
                Singleton<GameDataService>.Instance.SaveProgress();
            }
        }

        /// <summary>
        /// Tries map to stars by thresholds: 0 to 5 gives 3, 6 to 15 gives 2, and anything higher
        /// gives 1. So 5 tries gives 3 stars, 6 gives 2 and 16 gives 1. Zero or negative counts
        /// also give 3.
        /// </summary>
        public int GetStarsCount(int tryCount)
        {
            if (tryCount <= 5)
            {
                return 3;
            }
            if (tryCount <= 15)
            {
                return 2;
            }
            return 1;
        }

        /// <summary>
        /// Sums StarsCount over every record of the month without checking Solved, unlike
        /// GetDailyChallengeStarsCount, which counts only solved days.
        /// </summary>
        public int GetStarsOfMonth(int yearNumber, int monthNumber)
        {
            return Singleton<GameManager>.Instance.PlayerSaveData.PlayerDailyChallenges.Where(x => x.Year == yearNumber && x.Month == monthNumber).Sum(x=>x.StarsCount);
        }

        public int GetClaimedBadgeNumber(int yearNumber, int monthNumber)
        {
            // Gives 0 when the month has no badge record.
            return Singleton<GameManager>.Instance.PlayerSaveData.PlayerClaimedBadges.FirstOrDefault(x => x.Year == yearNumber && x.Month == monthNumber)?.ClaimedBadges ?? 0;
        }

        /// <summary>
        /// Updates the month's badge record or inserts a new one, then always persists the save
        /// data.
        /// </summary>
        public void SetClaimedBadgeNumber(int yearNumber, int monthNumber, int badgeNumber)
        {
            var badges = Singleton<GameManager>.Instance.PlayerSaveData.PlayerClaimedBadges.FirstOrDefault(x => x.Year == yearNumber && x.Month == monthNumber);
            if (badges != null)
            {
                badges.ClaimedBadges = badgeNumber;
            }
            else
            {
                Singleton<GameManager>.Instance.PlayerSaveData.PlayerClaimedBadges.Add(new PlayerClaimedBadge
                {
                    Year = yearNumber,
                    Month = monthNumber,
                    ClaimedBadges = badgeNumber
                });
            }

            Singleton<GameDataService>.Instance.SaveProgress();
        }

        /// <summary>
        /// The list is new, but its elements are the same objects held in the save data, so
        /// changing them changes saved progress.
        /// </summary>
        public List<PlayerDailyChallenge> GetDailyChallengesOfMonth(int year, int month)
        {
            return Singleton<GameManager>.Instance.PlayerSaveData.PlayerDailyChallenges
                                         .Where(x => x.Year == year && x.Month == month).ToList();
        }

        /// <summary>
        /// Gives 0 when the day has no record or its record is not solved.
        /// </summary>
        public int GetDailyChallengeStarsCount(int year, int month, int day)
        {
            return GetDailyChallengesOfMonth(year, month)
                   .FirstOrDefault(x => x.Day == day && x.Solved)?.StarsCount ?? 0;
        }

        public void LoadDailyChallenges(Action<bool, DateTime?, string> callback)
        {
            Singleton<TimeController>.Instance.GetRealTimeDate((date, message) =>
            {
                if (date != null)
                {
                    // Year and month are taken from the Persian calendar, which is the key the
                    // cached month and the server request use.
                    _year = _persian.GetYear(date.Value);
                    _month = _persian.GetMonth(date.Value);
                    if (ES3.KeyExists("DailyChallenge"))
                    {
                        var existingString = ES3.Load<string>("DailyChallenge");
                        if (!string.IsNullOrEmpty(existingString))
                        {
                            var existingChallenge = JsonConvert.DeserializeObject<MonthChallenge>(existingString);
                            // The cached month is reused only if its year and month match the
                            // current date and it still holds level data. Otherwise it is
                            // downloaded again, which replaces the cache.
                            if (!existingChallenge.Year.Equals(_year) || !existingChallenge.Month.Equals(_month) || string.IsNullOrEmpty(existingChallenge.LevelsString))
                            {
                                GetAndSetMonthChallenge(_year, _month, (isSucceed, resultMessage) => { callback(isSucceed, date, resultMessage); });
                            }
                            else
                            {
                                // The cache holds the levels exactly as downloaded, so they are
                                // decrypted again on every load.
                                _monthChallenges = JsonConvert.DeserializeObject<List<CrossWordLevel>>(TrixEncryption.Decrypt(existingChallenge.LevelsString));
                                callback(true, date, null);
                            }
                        }
                        else
                        {
                            GetAndSetMonthChallenge(_year, _month, (isSucceed, resultMessage) => { callback(isSucceed, date, resultMessage); });
                        }
                    }
                    else
                    {
                        GetAndSetMonthChallenge(_year, _month, (isSucceed, resultMessage) => { callback(isSucceed, date, resultMessage); });
                    }
                }
                else
                {
                    callback(false, null, message);
                }
            });
        }

        /// <summary>
        /// Returns the words saved for today. A missing or empty entry is replaced by an empty
        /// record for today and written back. A record from another day keeps its object but has
        /// its date moved to today and its solved words cleared. For example, if words were stored
        /// for day 3 and today is day 4, the list is emptied and saved.
        /// </summary>
        private DailyChallengeSavedWords GetSavedWords()
        {
            var savedWords = new DailyChallengeSavedWords { Year = _year, Month = _month, Day = _day };
            string savedWordsData;
            if (ES3.KeyExists("DailyChallengeSavedWords"))
            {
                savedWordsData = ES3.Load<string>("DailyChallengeSavedWords");
                if (!string.IsNullOrEmpty(savedWordsData))
                {
                    savedWords = JsonConvert.DeserializeObject<DailyChallengeSavedWords>(savedWordsData);
                    if (savedWords.Year != _year || savedWords.Month != _month || savedWords.Day != _day)
                    {
                        savedWords.Year = _year;
                        savedWords.Month = _month;
                        savedWords.Day = _day;
                        savedWords.SolvedWords = new List<SavedWordModel>();
                        savedWordsData = JsonConvert.SerializeObject(savedWords);
                        ES3.Save(key: "DailyChallengeSavedWords", value: savedWordsData);
                    }
                }
                else
                {
                    savedWordsData = JsonConvert.SerializeObject(savedWords);
                    ES3.Save(key: "DailyChallengeSavedWords", value: savedWordsData);
                }
            }
            else
            {
                savedWordsData = JsonConvert.SerializeObject(savedWords);
                ES3.Save(key: "DailyChallengeSavedWords", value: savedWordsData);
            }
            return savedWords;
        }

        /// <summary>
        /// On success the downloaded text is decrypted and parsed into the level list. The
        /// undecrypted text is stored with its year and month under "DailyChallenge" for
        /// LoadDailyChallenges to reuse. On failure the callback's second argument is an error
        /// message, not data.
        /// </summary>
        private void GetAndSetMonthChallenge(int year, int month, Action<bool, string> callback)
        {
            DownloadDailyChallenge(year, month, (success, data) =>
            {
                if (success)
                {
                    _monthChallenges = JsonConvert.DeserializeObject<List<CrossWordLevel>>(TrixEncryption.Decrypt(data));
                    var monthChallenge = new MonthChallenge
                    {
                        Year = year,
                        Month = month,
                        LevelsString = data
                    };
                    var serializedChallenge = JsonConvert.SerializeObject(monthChallenge);
                    ES3.Save("DailyChallenge", serializedChallenge);
                    callback(true, null);
                }
                else
                {
                    callback(false, data);
                }
            });
        }

        private void DownloadDailyChallenge(int year, int month, Action<bool, string> callback)
        {

            // When there is no network the request is never started and error 201 is reported. A
            // failed download reports error 104 instead of the request's own error text.
            if (Application.internetReachability != NetworkReachability.NotReachable)
            {
                StartCoroutine(DownloadLevels(year, month, (success, result) =>
                {
                    if (success)
                    {
                        callback(true, result);
                    }
                    else
                    {
                        callback(false, StaticValues.ErrorMessage(104));
                    }
                }));
            }
            else
            {
                callback(false, StaticValues.ErrorMessage(201));
            }

        }

        /// <summary>
        /// Sends a POST with a JSON body holding the month and year, plus a TrixHeader value built
        /// from the current game date. After the request finishes it calls back with either the
        /// error text or the response body.
        /// </summary>
        private IEnumerator DownloadLevels(int year, int month, Action<bool, string> callback)
        {
            Debug.LogWarning("Start Downloading Daily Challenge Data");
            // The using declaration disposes the request only when the coroutine ends, which is
            // after the callback has read the downloaded text.
            using var www = new UnityWebRequest(StaticValues.LevelServerAddress + "/api/LevelData/GetData", "POST");
            var jsonObject=new {Month = month, Year = year};
            var serializedObject = JsonConvert.SerializeObject(jsonObject);
            var bodyRaw = Encoding.UTF8.GetBytes(serializedObject);
            var trixHeader = TrixEncryption.HeaderEncrypt(Singleton<TimeController>.Instance.GameTime.ToLongDateString(),"YOUR_HEADER_KEY");
            www.SetRequestHeader("TrixHeader", trixHeader);
            www.uploadHandler = new UploadHandlerRaw(bodyRaw);
            www.downloadHandler = new DownloadHandlerBuffer();
            www.SetRequestHeader("Content-Type", "application/json");
            yield return www.SendWebRequest();
            // Both connection failures and HTTP error statuses count as failure.
            if (www.isNetworkError || www.isHttpError)
            {
                callback(false, www.error);
            }
            else
            {
                Debug.LogWarning("Downloading Daily Challenge Data Completed");
                callback(true, www.downloadHandler.text);
            }

        }
    }
}
