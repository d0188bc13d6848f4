/*
 * Reads level and chapter data from a LevelsDataSet asset, and reads and writes the player's
 * progress, which lives on GameManager as PlayerSaveData, SavedWordsList and
 * DailyChallengeSavedWords. Level entries are decrypted and deserialized from JSON on request.
 * Chapter names, backgrounds and rewards come from the data set's chapter details, with fixed
 * fallbacks. Most progress changes end in SaveProgress, which writes all of PlayerSaveData as JSON
 * locally and to Google Play. Solved letters stay in memory until SaveSolvedWords writes them, and
 * per-level words are stored per chapter, so LoadSavedWords must run for the selected chapter
 * before letters are saved or checked.
 */
using System;
using System.Linq;
using DG.Tweening;
using Extensions;
using Infrastructure;
using Models;
using Models.Constants;
using Newtonsoft.Json;
using ScriptableObjects;
using UnityEngine;
using Utilities;
using static UnityEngine.Object;

namespace DataServices
{
    /// <summary>
    /// A singleton with one shared instance. Apart from LevelsDataSet, every value it reads or
    /// writes is held by GameManager, so its results depend on GameManager's selected chapter,
    /// selected level and daily-challenge flag.
    /// </summary>
    public class GameDataService : Singleton<GameDataService>
    {
        /// <summary>
        /// Can be assigned in the Inspector; when left empty, Awake loads it from the "Levels"
        /// resource, and every level and chapter lookup below reads from it.
        /// </summary>
        public LevelsDataSet LevelsDataSet;
		
        private void Awake()
        {
            // Unity's bool conversion is false for a missing or destroyed object, so an assigned
            // asset is kept and only an empty field triggers the resource load.
            if (!LevelsDataSet)
                LevelsDataSet = ResourceManager.LoadResource<LevelsDataSet>("Levels");
        }

        public CrossWordLevel GetLevelData(int chapter, int level)
        {
            // A level is found by its chapter and level number together; FirstOrDefault takes the
            // first match if the data set holds duplicates and yields null when none matches.
            var levelData = LevelsDataSet.LevelData.FirstOrDefault(x => x.ChapterNumber == chapter && x.LevelNumber == level);
            if (levelData != null)
            {
                // The stored Data is encrypted text, so it is decrypted first and the resulting
                // JSON is deserialized into a freshly built CrossWordLevel on every call.
                var item = JsonConvert.DeserializeObject<CrossWordLevel>(TrixEncryption.Decrypt(levelData.Data, null));
                foreach (var word in item.WordModelList)
                {
                    // Each word's Letters list is replaced with what GetLettersModel(false) builds
                    // from that word, so returned words carry those letter models rather than
                    // whatever Letters held in the JSON.
                    word.Letters = word.GetLettersModel(false);
                }

                return item;
            }
            // An unknown chapter and level yields an empty CrossWordLevel rather than null, so
            // callers must detect a missing level by its contents.
            return new CrossWordLevel();
        }
        
        public bool IsLastLevelOfChapter()
        {
            // Takes the highest LevelNumber among the selected chapter's entries, so with levels 1
            // to 20 only a selected level of 20 returns true; the selected chapter needs at least
            // one entry for Max to have a value.
            var maxLevelOfChapter = LevelsDataSet.LevelData.Where(x => x.ChapterNumber == Singleton<GameManager>.Instance.SelectedChapterNumber).Max(x => x.LevelNumber);
            return maxLevelOfChapter == Singleton<GameManager>.Instance.SelectedLevelNumber;
        }

        public string GetChapterName(int chapterNumber)
        {
            if (LevelsDataSet)
            {
                // This and the next three methods search ChapterDetails by number and fall back to
                // an empty name, GameManager's NoImageSprite, or a zero reward when the data set
                // or the chapter is missing.
                var chapter = LevelsDataSet.ChapterDetails.FirstOrDefault(x => x.ChapterNumber == chapterNumber);
                return chapter != null ? chapter.ChapterName : string.Empty;
            }
            return string.Empty;
        }
        
        public Sprite GetChapterBackground(int chapterNumber)
        {
            if (LevelsDataSet)
            {
                var chapter = LevelsDataSet.ChapterDetails.FirstOrDefault(x => x.ChapterNumber == chapterNumber);
                // Both a missing chapter and a missing data set give NoImageSprite, so the caller
                // has a sprite to show in either case.
                return chapter != null ? chapter.ChapterBackGround : Singleton<GameManager>.Instance.NoImageSprite;
            }
            return Singleton<GameManager>.Instance.NoImageSprite;
        }
        
        public int GetLevelReward(int chapterNumber)
        {
            if (LevelsDataSet)
            {
                var chapter = LevelsDataSet.ChapterDetails.FirstOrDefault(x => x.ChapterNumber == chapterNumber);
                // The reward is set per chapter, so every level in a chapter pays the same
                // LevelReward; zero also results when no chapter entry exists.
                return chapter != null ? chapter.LevelReward : 0;
            }
            return 0;
        }
        
        public int GetChapterReward(int chapterNumber)
        {
            if (LevelsDataSet)
            {
                var chapter = LevelsDataSet.ChapterDetails.FirstOrDefault(x => x.ChapterNumber == chapterNumber);
                // SaveEndLevel pays this when a chapter is finished; a result of zero makes it
                // skip that payment.
                return chapter != null ? chapter.EndChapterReward : 0;
            }
            return 0;
        }

        public System.Collections.Generic.List<Menu.Models.LevelItemModel> GetChapterLevels(int chapterNumber)
        {
            // The level count for this chapter, plus the total for all lower-numbered chapters,
            // gives each item both its number within the chapter and its running number across the
            // game.
            int chapterLevelCount = LevelsDataSet.LevelData.Count(x => x.ChapterNumber == chapterNumber);
            int previousChaptersLevelCount = LevelsDataSet.LevelData.Count(x => x.ChapterNumber < chapterNumber);
            var resultList = new System.Collections.Generic.List<Menu.Models.LevelItemModel>();
            var savedChapterLevelsCompleted = Singleton<GameManager>.Instance.PlayerSaveData.CompletedLevels.Where(x => x.ChapterNumber == chapterNumber).ToList();
            int lastCompletedLevelNumber = 0;
            if (savedChapterLevelsCompleted.Count > 0)
            {
                // Progress is taken as the highest completed level number, not the count of
                // completed entries, so a gap in completions does not hold back later levels.
                lastCompletedLevelNumber = savedChapterLevelsCompleted.Max(x => x.LevelNumber);
            }
            // Index i is zero-based while level numbers are one-based, so the level right after
            // the last completed one is current. Example: 5 levels, 20 in earlier chapters, last
            // completed level 2 gives levels 1 and 2 completed, 3 current, 4 and 5 locked, and
            // TotalLevelNumber from 21 to 25.
            for (int i = 0; i < chapterLevelCount; i++)
            {
                resultList.Add(new Menu.Models.LevelItemModel
                {
                    LevelNumber = i + 1,
                    TotalLevelNumber = previousChaptersLevelCount + i + 1,
                    IsCurrent = i == lastCompletedLevelNumber,
                    IsLocked = i > lastCompletedLevelNumber,
                    IsCompleted = i < lastCompletedLevelNumber
                });
            }

            return resultList;
        }

        public void SetTutorialStep(TutorialStep tutorialStep)
        {
            // Writes the step and saves the whole player data at once, so every step change that
            // GetTutorialStep makes is persisted.
            Singleton<GameManager>.Instance.PlayerSaveData.TutorialStep = tutorialStep;
            SaveProgress();
        }

        public TutorialStep GetTutorialStep()
        {
            // Completion counts in chapters 1 and 2 decide whether the stored tutorial step is
            // promoted.
            var firstChapterLevelsCompleted = Singleton<GameManager>.Instance.PlayerSaveData.CompletedLevels.Where(x => x.ChapterNumber == 1).ToList();
            var secondChapterLevelsCompleted = Singleton<GameManager>.Instance.PlayerSaveData.CompletedLevels.Where(x => x.ChapterNumber == 2).ToList();
            // Conditions run from the highest step down, and each needs the stored step to be
            // lower in enum order, so a call moves the step forward at most once and never back.
            // Example: three chapter-1 levels done, no chapter-2 levels and a stored step below
            // FourthStep gives FourthStep.
            if(secondChapterLevelsCompleted.Count >= 10 && Singleton<GameManager>.Instance.PlayerSaveData.TutorialStep < TutorialStep.Finished)
            {
                SetTutorialStep(TutorialStep.Finished);
            }
            else if(secondChapterLevelsCompleted.Count >= 9 && Singleton<GameManager>.Instance.PlayerSaveData.TutorialStep < TutorialStep.SeventhStep)
            {
                SetTutorialStep(TutorialStep.SeventhStep);
            }
            else if(firstChapterLevelsCompleted.Count >= 3 && Singleton<GameManager>.Instance.PlayerSaveData.TutorialStep < TutorialStep.FourthStep)
            {
                SetTutorialStep(TutorialStep.FourthStep);
            }
            else if(firstChapterLevelsCompleted.Count >= 1 && Singleton<GameManager>.Instance.PlayerSaveData.TutorialStep < TutorialStep.ThirdStep)
            {
                SetTutorialStep(TutorialStep.ThirdStep);
            }

            // A step still Undefined after the checks starts at FirstStep, which is saved before
            // it is returned.
            if (Singleton<GameManager>.Instance.PlayerSaveData.TutorialStep != TutorialStep.Undefined)
                return Singleton<GameManager>.Instance.PlayerSaveData.TutorialStep;
            
            SetTutorialStep(TutorialStep.FirstStep);
            return Singleton<GameManager>.Instance.PlayerSaveData.TutorialStep;
        }
        
        public int GetLastSolvedChapterNumber()
        {
            // Read straight from save data; SaveEndLevel increments it when a chapter end is saved
            // with solvedBefore false.
            return Singleton<GameManager>.Instance.PlayerSaveData.LastSolvedChapterNumber;
        }

        public int GetLastSolvedLevelNumber(int chapterNumber)
        {
            // Uses the same rule as GetChapterLevels: the highest completed level number in the
            // chapter, or 0 when none is completed.
            var savedChapterLevelsCompleted = Singleton<GameManager>.Instance.PlayerSaveData.CompletedLevels.Where(x => x.ChapterNumber == chapterNumber).ToList();
            int lastCompletedLevelNumber = 0;
            if (savedChapterLevelsCompleted.Count > 0)
            {
                lastCompletedLevelNumber = savedChapterLevelsCompleted.Max(x => x.LevelNumber);
            }
            return lastCompletedLevelNumber;
        }

        public void LoadPlayerData(Action<PlayerSaveData> callback)
        {
            // Default data when no save exists; the callback also receives it when the stored
            // string is empty.
            PlayerSaveData playerData = new PlayerSaveData
            {
                ChestLevel = 0
            };
            // The callback runs synchronously in both branches, so the caller has the data before
            // this method returns.
            if (ES3.KeyExists("PlayerSaveData"))
            {
                var saveData = ES3.Load<string>("PlayerSaveData");
                if (!string.IsNullOrEmpty(saveData))
                {
                    // Deserializing replaces the default object entirely, so fields missing from
                    // the JSON take PlayerSaveData's own defaults rather than the value set above.
                    playerData = JsonConvert.DeserializeObject<PlayerSaveData>(saveData);
                }
                 
                callback.Invoke(playerData);
            }
            else
            {
                callback.Invoke(playerData);
            }
        }

        public bool SaveSolvedLetter(string word, UnityPoint letterPosition)
        {
            
            // In a daily challenge the letter goes to the single DailyChallengeSavedWords list;
            // otherwise it goes to the selected level's entry in SavedWordsList, which holds the
            // selected chapter's levels.
            if (Singleton<GameManager>.Instance.IsDailyChallenge)
            {
                // Words are matched with string.Equals, an ordinal, case-sensitive comparison; a
                // position already listed for the word returns false and changes nothing.
                var dailyChallengeWord = Singleton<GameManager>.Instance.DailyChallengeSavedWords.SolvedWords.FirstOrDefault(x => x.SavedWord.Equals(word));
                if (dailyChallengeWord != null)
                {
                    var isLetterExistInList = dailyChallengeWord.Letters.Any(x => x.LetterPosition.IsEqual(letterPosition));
                    if (isLetterExistInList) return false; // letter is already saved
                    // The position is copied into a new UnityPoint rather than storing the
                    // caller's object.
                    dailyChallengeWord.Letters.Add(new LetterModel
                    {
                        LetterPosition = new UnityPoint
                        {
                            PositionInColumn = letterPosition.PositionInColumn,
                            PositionInRow = letterPosition.PositionInRow
                        }
                    });

                    return true;
                }
                else
                {
                    // The first solved letter of a word not yet saved creates that word's entry,
                    // holding this one letter.
                    Singleton<GameManager>.Instance.DailyChallengeSavedWords.SolvedWords.Add(new SavedWordModel
                    {
                        SavedWord = word,
                        Letters = new System.Collections.Generic.List<LetterModel>{
                            new LetterModel
                            {
                                LetterPosition = new UnityPoint
                                {
                                    PositionInColumn = letterPosition.PositionInColumn,
                                    PositionInRow = letterPosition.PositionInRow
                                }
                            }
                        }
                    });

                    return true;
                }
            }
            else
            {
                
                
                // Entries are keyed by level number only, which holds because SavedWordsList is
                // loaded for one chapter at a time by LoadSavedWords.
                var levelWords = Singleton<GameManager>.Instance.SavedWordsList.FirstOrDefault(x => x.LevelNumber == Singleton<GameManager>.Instance.SelectedLevelNumber);
                if (levelWords != null)
                {
                    var levelWord = levelWords.SolvedWords.FirstOrDefault(x => x.SavedWord.Equals(word));
                    if (levelWord != null)
                    {
                        var isLetterExistInList = levelWord.Letters.Any(x => x.LetterPosition.IsEqual(letterPosition));
                        if (isLetterExistInList) return false; // letter is already saved
                        levelWord.Letters.Add(new LetterModel
                        {
                            LetterPosition = new UnityPoint
                            {
                                PositionInColumn = letterPosition.PositionInColumn,
                                PositionInRow = letterPosition.PositionInRow
                            }
                        });

                        return true;
                    }
                    else
                    {
                        levelWords.SolvedWords.Add(new SavedWordModel
                        {
                            SavedWord = word,
                            Letters = new System.Collections.Generic.List<LetterModel>
                            {
                                new LetterModel
                                {
                                    LetterPosition = new UnityPoint
                                    {
                                        PositionInColumn = letterPosition.PositionInColumn,
                                        PositionInRow = letterPosition.PositionInRow
                                    }
                                }
                            }
                        });

                        return true;
                    }
                }
                else
                {
                    // With no entry yet for this level, one is created holding the word and its
                    // one letter; nothing here is written to storage, which SaveSolvedWords does.
                    Singleton<GameManager>.Instance.SavedWordsList.Add(new SavedWords
                    {
                        LevelNumber = Singleton<GameManager>.Instance.SelectedLevelNumber,
                        SolvedWords = new System.Collections.Generic.List<SavedWordModel>
                        {
                            new SavedWordModel
                            {
                                SavedWord = word,
                                Letters = new System.Collections.Generic.List<LetterModel>
                                {
                                    new LetterModel
                                    {
                                        LetterPosition = new UnityPoint
                                        {
                                            PositionInColumn = letterPosition.PositionInColumn,
                                            PositionInRow = letterPosition.PositionInRow
                                        }
                                    }
                                }
                            }
                        }
                    });

                    return true;
                }
            }
        }

        public WordPreviewState AddToChest(string word)
        {
            // Capacity is checked before duplicates, so when the chest is full a word already in
            // it gets ChestFull rather than ChestDuplicate.
            if (Singleton<GameManager>.Instance.PlayerSaveData.CurrentChestWordsCount < Singleton<GameManager>.Instance.ChestCapacity)
            {
                // PlayerChest keeps every word added, while CurrentChestWordsCount counts only
                // words since the last reward; the duplicate check uses the list, so a word added
                // once is still a duplicate after the count is reset.
                var isExistInChest = Singleton<GameManager>.Instance.PlayerSaveData.PlayerChest.Any(x => x.Equals(word));
                if (isExistInChest)
                    return WordPreviewState.ChestDuplicate;
                else
                {
                    Singleton<GameManager>.Instance.PlayerSaveData.PlayerChest.Add(word);
                    Singleton<GameManager>.Instance.PlayerSaveData.CurrentChestWordsCount++;
                    SaveProgress();
                    return WordPreviewState.Chest;
                }
            }
            return WordPreviewState.ChestFull;
        }

        public bool IsChestFull()
        {
            // Uses the same full test as GetChestReward, with >= so a count above capacity also
            // counts as full.
            return Singleton<GameManager>.Instance.PlayerSaveData.CurrentChestWordsCount >= Singleton<GameManager>.Instance.ChestCapacity;
        }

        public int GetChestReward()
        {
            if (Singleton<GameManager>.Instance.PlayerSaveData.CurrentChestWordsCount >= Singleton<GameManager>.Instance.ChestCapacity)
            {
                // The prize is the word count times the per-word prize for the player's chest
                // level; for example, 10 words at 5 coins each give 50 coins.
                var eachWordPrize = Singleton<ShopDataService>.Instance.GetChestEachWordPrize(Singleton<GameManager>.Instance.PlayerSaveData.ChestLevel);
                var prize = Singleton<GameManager>.Instance.PlayerSaveData.CurrentChestWordsCount * eachWordPrize;
                Singleton<CoinDataService>.Instance.IncreasePlayerCoin(prize, "Pocket", false);
                // Only the count is reset and the words stay in PlayerChest; the data is saved
                // right after the coins are granted.
                Singleton<GameManager>.Instance.PlayerSaveData.CurrentChestWordsCount = 0;
                SaveProgress();
                return prize;
            }
            // -1 means the chest is not yet full, so no coins were given and nothing changed.
            return -1;
        }

        public void UnlockFirstUpdateChapter()
        {
            // Runs the end-of-chapter path only when the completed-level count and the last solved
            // chapter match one of three fixed pairs: 210 and 13, 310 and 17, or 350 and 19.
            if ((Singleton<GameManager>.Instance.PlayerSaveData.CompletedLevels.Count == 210 &&
                Singleton<GameManager>.Instance.PlayerSaveData.LastSolvedChapterNumber == 13)
                || Singleton<GameManager>.Instance.PlayerSaveData.CompletedLevels.Count == 310 &&
                Singleton<GameManager>.Instance.PlayerSaveData.LastSolvedChapterNumber == 17
                || Singleton<GameManager>.Instance.PlayerSaveData.CompletedLevels.Count == 350 &&
                Singleton<GameManager>.Instance.PlayerSaveData.LastSolvedChapterNumber == 19)
            {
                // With solvedBefore false and isEndChapter true, SaveEndLevel pays the selected
                // chapter's end reward if it is positive, advances LastSolvedChapterNumber, and
                // adds the selected chapter and level to CompletedLevels. It then passes zero as
                // the level reward and saves.
                SaveEndLevel(false, true, 0, 0);
            }
        }

        public void SaveEndLevel(bool solvedBefore, bool isEndChapter, int levelReward, int extraReward)
        {
            // The finished level's in-progress letters are cleared before SaveSolvedWords, so a
            // chapter save written now holds no partial letters for that level.
            var levelWords = Singleton<GameManager>.Instance.SavedWordsList.FirstOrDefault(x => x.LevelNumber == Singleton<GameManager>.Instance.SelectedLevelNumber);
            if (levelWords != null)
                levelWords.SolvedWords.Clear();

            SaveSolvedWords();
            // When solvedBefore is true the method only clears words and saves; rewards, the
            // chapter advance and the CompletedLevels entry happen only when it is false.
            if (!solvedBefore)
            {
                if (isEndChapter)
                {
                    // The chapter reward is read for the chapter being played; zero or a missing
                    // chapter pays nothing, but LastSolvedChapterNumber still advances by one.
                    var chapterReward = GetChapterReward(Singleton<GameManager>.Instance.SelectedChapterNumber);
                    if (chapterReward > 0)
                    {
                        Singleton<CoinDataService>.Instance.IncreasePlayerCoin(chapterReward, "EndChapter", false);
                    }
                    Singleton<GameManager>.Instance.PlayerSaveData.LastSolvedChapterNumber++;
                }
                Singleton<GameManager>.Instance.PlayerSaveData.CompletedLevels.Add(new ChapterLevel
                {
                    ChapterNumber = Singleton<GameManager>.Instance.SelectedChapterNumber,
                    LevelNumber = Singleton<GameManager>.Instance.SelectedLevelNumber
                });

                if (extraReward > 0)
                {
                    Singleton<CoinDataService>.Instance.IncreasePlayerCoin(extraReward, "SpecialWords", false);
                }

                // The level reward is granted even when it is zero, after any extra reward.
                Singleton<CoinDataService>.Instance.IncreasePlayerCoin(levelReward, "EndLevel", false);
            }
            
            // A single SaveProgress writes PlayerSaveData with the new completion entry and
            // chapter number.
            SaveProgress();
        }

        public void LoadSavedWords()
        {
            // The key is per chapter and matches the one SaveSolvedWords writes, so
            // SelectedChapterNumber must be set before this runs.
            if (ES3.KeyExists(string.Format("SavedChapter_{0}", Singleton<GameManager>.Instance.SelectedChapterNumber)))
            {
                var saveData = ES3.Load<string>(string.Format("SavedChapter_{0}", Singleton<GameManager>.Instance.SelectedChapterNumber));
                Singleton<GameManager>.Instance.SavedWordsList = JsonConvert.DeserializeObject<System.Collections.Generic.List<SavedWords>>(saveData);
            }
            else
            {
                // With no save for this chapter, the list starts empty and SaveSolvedLetter fills
                // it.
                Singleton<GameManager>.Instance.SavedWordsList = new System.Collections.Generic.List<SavedWords>();
            }
        }

        public bool IsCurrentLevelSolved()
        {
            // A level counts as solved when CompletedLevels has an entry for the selected chapter
            // and level pair.
            return Singleton<GameManager>.Instance.PlayerSaveData.CompletedLevels.Any(x => x.ChapterNumber == Singleton<GameManager>.Instance.SelectedChapterNumber
            && x.LevelNumber == Singleton<GameManager>.Instance.SelectedLevelNumber);
        }

        public bool IsLetterSolvedBefore(string word, UnityPoint letterPosition)
        {
            // This is the read-only counterpart of SaveSolvedLetter, looking in the same place
            // with the same matching. It returns true only when the word already has that letter
            // position.
            if (Singleton<GameManager>.Instance.IsDailyChallenge)
            {
                var dailyChallengeWord = Singleton<GameManager>.Instance.DailyChallengeSavedWords.SolvedWords.FirstOrDefault(x => x.SavedWord.Equals(word));
                if (dailyChallengeWord != null)
                {
                    return dailyChallengeWord.Letters.Any(x => x.LetterPosition.IsEqual(letterPosition));
                }
                return false; // didnt solve before
            }
            else
            {
            
                var levelWords = Singleton<GameManager>.Instance.SavedWordsList.FirstOrDefault(x => x.LevelNumber == Singleton<GameManager>.Instance.SelectedLevelNumber);
                if (levelWords != null)
                {
                    var levelWord = levelWords.SolvedWords.FirstOrDefault(x => x.SavedWord.Equals(word));
                    if (levelWord != null)
                    {
                        return levelWord.Letters.Any(x => x.LetterPosition.IsEqual(letterPosition));
                    }
                    return false; // didnt solve before
                }
                return false; // didnt solve before
            }
        }
        
        /// <summary>
        /// Allows one wheel spin per 24 hours, measured on time from TimeController and not on the
        /// device clock. The spin time is stored before the callback gets true, so a second call in
        /// the same window gets false. When the time cannot be read, the callback gets false too.
        /// </summary>
        public void GetWheelsFortune(Action<bool> callback)
        {
            Singleton<TimeController>.Instance.GetRealTimeDate((realTime, errorMessage) =>
            {
                if (realTime != null)
                {
                    // realTime is a nullable DateTime, and the span since the stored spin time is
                    // measured against 24 hours: 23 hours gives false, while 24 hours or more
                    // allows a spin.
                    var timeSpan = realTime.Value.Subtract(Singleton<GameManager>.Instance.PlayerSaveData.WheelsFortune);
                    if (timeSpan >= TimeSpan.FromHours(24))
                    {
                        SetWheelsFortune(realTime.Value);
                        callback?.Invoke(true);
                    }
                    else
                        callback?.Invoke(false);
                }
                else
                {
                    callback?.Invoke(false);
                }
            });
        }

        private void SetWheelsFortune(DateTime realTime)
        {
            // Called only after a passing check, and saved at once so the new spin time outlasts a
            // restart.
            Singleton<GameManager>.Instance.PlayerSaveData.WheelsFortune = realTime;
            SaveProgress();
        }

        public void IncreaseSimpleHint(int count)
        {
            // Adds count as given and saves; there is no check here for zero or negative values.
            Singleton<GameManager>.Instance.PlayerSaveData.SimpleHint += count;
            SaveProgress();
        }
        
        public void IncreaseMultiHint(int count)
        {
            Singleton<GameManager>.Instance.PlayerSaveData.MultiHint += count;
            SaveProgress();
        }

        public void IncreaseAdvanceHint(int count)
        {
            Singleton<GameManager>.Instance.PlayerSaveData.AdvanceHint += count;
            SaveProgress();
        }

        public bool TryUseSimpleHint()
        {
            // One hint is used only when at least one is left. The decrement is not saved here, so
            // it is persisted by the next SaveProgress call.
            if (Singleton<GameManager>.Instance.PlayerSaveData.SimpleHint > 0)
            {
                Singleton<GameManager>.Instance.PlayerSaveData.SimpleHint--;
                return true;
            }
            return false;
        }

        public bool TryUseMultiHint()
        {
            // Follows the same rule as TryUseSimpleHint: it decrements only above zero and does
            // not save.
            if (Singleton<GameManager>.Instance.PlayerSaveData.MultiHint > 0)
            {
                Singleton<GameManager>.Instance.PlayerSaveData.MultiHint--;
                return true;
            }
            return false;
        }

        public bool TryUseAdvanceHint()
        {
            // Follows the same rule as the other two hint types: it decrements only above zero and
            // does not save.
            if (Singleton<GameManager>.Instance.PlayerSaveData.AdvanceHint > 0)
            {
                Singleton<GameManager>.Instance.PlayerSaveData.AdvanceHint--;
                return true;
            }
            return false;
        }
        
        public void SaveProgress()
        {
            // PlayerSaveData is serialized once, and the same JSON string goes to the ES3 key
            // "PlayerSaveData" and, unless PreventGoogleSave is set, to Google Play.
            var data = JsonConvert.SerializeObject(Singleton<GameManager>.Instance.PlayerSaveData);
            ES3.Save<string>("PlayerSaveData", data);
            if(!Singleton<GameManager>.Instance.PreventGoogleSave)
                Singleton<Controllers.GooglePlayController>.Instance.SaveGame(null, data);
        }

        public void SaveSolvedWords()
        {
            // Daily challenge words use one fixed key, while level words are stored per chapter
            // under the same key that LoadSavedWords reads.
            if (Singleton<GameManager>.Instance.IsDailyChallenge)
            {
                var data = JsonConvert.SerializeObject(Singleton<GameManager>.Instance.DailyChallengeSavedWords);
                ES3.Save<string>("DailyChallengeSavedWords", data);
            }
            else
            {
                var data = JsonConvert.SerializeObject(Singleton<GameManager>.Instance.SavedWordsList);
                ES3.Save<string>(string.Format("SavedChapter_{0}", Singleton<GameManager>.Instance.SelectedChapterNumber), data);
            }
        }
    }
}
