/*
 * Tests the progress rules of GameDataService.Instance and GameManager.Instance: the tutorial step
 * as levels are finished, the word chest's capacity and reward, the level grid's states, the
 * first-time level payout, and saving across a restart. Each test runs inside a using TestGame and
 * gets the player save from TestGame.Player(). It changes progress through the Finish and Select
 * helpers at the bottom. Several tests then call EngineLoop.Reset and fetch the player again to
 * check what was actually saved.
 */
using System.Collections.Generic;
using System.Linq;
using DataServices;
using Infrastructure;
using Menu.Controllers;
using Menu.ViewModels;
using Models;
using Models.Constants;
using Newtonsoft.Json;
using UnityEngine;
using Xunit;

namespace Game.Tests.Rules
{
    public class ProgressTests
    {
        /// <summary>
        /// Reads GameDataService.Instance again on every use instead of keeping one reference.
        /// </summary>
        private static GameDataService Data => GameDataService.Instance;

        [Fact]
        public void TutorialStepFollowsFinishedLevelsAndNeverGoesBack()
        {
            using var game = new TestGame();
            var player = TestGame.Player();

            // Finishing only chapter 1 level 1 moves the step straight from FirstStep to
            // ThirdStep.
            Assert.Equal(TutorialStep.FirstStep, Data.GetTutorialStep());
            Finish(player, 1, 1);
            Assert.Equal(TutorialStep.ThirdStep, Data.GetTutorialStep());
            Finish(player, 1, 2);
            Assert.Equal(TutorialStep.ThirdStep, Data.GetTutorialStep());
            Finish(player, 1, 3);
            Assert.Equal(TutorialStep.FourthStep, Data.GetTutorialStep());
            // Thirteen finished levels (all five of chapter 1 and levels 1–8 of chapter 2) still
            // give FourthStep; chapter 2 level 9 then gives SeventhStep.
            Finish(player, 1, 4, 5);
            Finish(player, 2, 1, 2, 3, 4, 5, 6, 7, 8);
            Assert.Equal(TutorialStep.FourthStep, Data.GetTutorialStep());
            Finish(player, 2, 9);
            Assert.Equal(TutorialStep.SeventhStep, Data.GetTutorialStep());
            Finish(player, 2, 10);
            Assert.Equal(TutorialStep.Finished, Data.GetTutorialStep());
            // Clearing the completed list does not lower the step, and the Reset below shows that
            // Finished was stored in the player save itself.
            player.CompletedLevels.Clear();
            Assert.Equal(TutorialStep.Finished, Data.GetTutorialStep());
            EngineLoop.Reset();
            Assert.Equal(TutorialStep.Finished, TestGame.Player().TutorialStep);
        }

        [Fact]
        public void ChestTakesEachNewWordOnceUpToItsCapacity()
        {
            using var game = new TestGame();
            var player = TestGame.Player();

            // A repeat gives ChestDuplicate and takes no slot, so w0 to w9 fill the ten slots and
            // w10 is refused with ChestFull.
            Assert.Equal(10, GameManager.Instance.ChestCapacity);
            Assert.Equal(WordPreviewState.Chest, Data.AddToChest("w0"));
            Assert.Equal(WordPreviewState.ChestDuplicate, Data.AddToChest("w0"));
            for (var i = 1; i < 10; i++)
            {
                Assert.False(Data.IsChestFull());
                Assert.Equal(WordPreviewState.Chest, Data.AddToChest("w" + i));
            }

            Assert.True(Data.IsChestFull());
            Assert.Equal(WordPreviewState.ChestFull, Data.AddToChest("w10"));
            Assert.Equal(10, player.CurrentChestWordsCount);
        }

        [Fact]
        public void OnlyAFullChestPaysThenItEmpties()
        {
            using var game = new TestGame();
            var player = TestGame.Player();
            for (var i = 0; i < 9; i++)
            {
                Data.AddToChest("w" + i);
            }

            // Nine of ten words give -1 and pay nothing.
            Assert.Equal(-1, Data.GetChestReward());
            Assert.Equal(0, player.PlayerCoin);
            Data.AddToChest("w9");
            // A full chest pays 50 and empties. w0 is still refused as a duplicate afterwards, so
            // emptying drops the count but not the words already taken.
            Assert.Equal(50, Data.GetChestReward());
            Assert.Equal(WordPreviewState.ChestDuplicate, Data.AddToChest("w0"));
            EngineLoop.Reset();
            player = TestGame.Player();
            Assert.Equal((50, 0), (player.PlayerCoin, player.CurrentChestWordsCount));
        }

        [Fact]
        public void LevelsGridMarksCompletedCurrentAndLockedLevels()
        {
            using var game = new TestGame();
            Finish(TestGame.Player(), 2, 1, 2);
            var controller = new GameObject("levels").AddComponent<LevelsController>();
            var items = new List<LevelItemBindingViewModel>();

            // In chapter 2, levels 1 and 2 are done, so level 3 is current and the rest are
            // locked. The items are numbered 6 to 15, so chapter 2 continues after chapter 1's
            // five levels.
            controller.InitializeLevelsList(items, 2);
            Assert.Equal("CCULLLLLLL", string.Concat(items.Select(State)));
            Assert.Equal(Enumerable.Range(6, 10), items.Select(x => x.TotalLevelNumber));
            // The same list is passed again and ends with five entries, and only five item
            // components stay under the controller, so nothing from chapter 2 is left over.
            controller.InitializeLevelsList(items, 1);
            Assert.Equal("ULLLL", string.Concat(items.Select(State)));
            Assert.Equal(5, controller.GetComponentsInChildren<LevelItemBindingViewModel>().Length);
        }

        [Fact]
        public void FinishingALevelPaysAndCountsOnlyTheFirstTime()
        {
            using var game = new TestGame();
            var player = TestGame.Player();
            Select(1, 5);
            Data.SaveSolvedLetter("باد", new UnityPoint());

            // The first finish pays the 10 and 3 passed in plus 50, moves LastSolvedChapterNumber
            // to 2, and drops the letters saved for the level.
            Data.SaveEndLevel(false, true, 10, 3);
            Assert.Equal(10 + 3 + 50, player.PlayerCoin);
            Assert.Equal(2, player.LastSolvedChapterNumber);
            Assert.False(Data.IsLetterSolvedBefore("باد", new UnityPoint()));
            Assert.True(Data.IsCurrentLevelSolved());
            // A second finish of the same level leaves the coins at 63, the chapter at 2 and one
            // completed level.
            Data.SaveEndLevel(true, true, 10, 3);
            Assert.Equal((63, 2, 1), (player.PlayerCoin, player.LastSolvedChapterNumber, player.CompletedLevels.Count));
        }

        [Fact]
        public void ProgressSurvivesARestart()
        {
            using var game = new TestGame();
            var player = TestGame.Player();
            // Fields of every kind are set, and both players are compared through their JSON, so a
            // field that is not reloaded shows as a mismatch.
            player.PlayerCoin = 120;
            player.SimpleHint = 4;
            player.TutorialStep = TutorialStep.FifthStep;
            player.PlayerChest.Add("باد");
            player.PlayerDailyChallenges.Add(new PlayerDailyChallenge { Year = 1403, Month = 2, Day = 3, Solved = true, StarsCount = 2 });
            Finish(player, 1, 1);

            EngineLoop.Reset();
            Assert.Equal(JsonConvert.SerializeObject(player), JsonConvert.SerializeObject(TestGame.Player()));
        }

        [Fact]
        public void SolvedLettersAreKeptPerChapterAndLevelAcrossARestart()
        {
            using var game = new TestGame();
            var cell = new UnityPoint { PositionInRow = 0, PositionInColumn = 2 };
            TestGame.Player();
            Select(1, 2);
            // The first save of a letter at a cell returns true and a repeat returns false.
            Assert.True(Data.SaveSolvedLetter("باد", cell));
            Assert.False(Data.SaveSolvedLetter("باد", cell));
            // Writes the solved letters out so that the Reset below can reload them.
            Data.SaveSolvedWords();

            EngineLoop.Reset();
            TestGame.Player();
            Select(1, 2);
            Assert.True(Data.IsLetterSolvedBefore("باد", cell));
            // Another level, or the same level number in another chapter, does not see the letter,
            // so solved letters are kept per chapter and level.
            Select(1, 3);
            Assert.False(Data.IsLetterSolvedBefore("باد", cell));
            Select(2, 2);
            Assert.False(Data.IsLetterSolvedBefore("باد", cell));
        }

        /// <summary>
        /// Marks the levels done through TestGame.Finish, then calls SaveProgress; the
        /// tutorial-step asserts and restarts are read after this call.
        /// </summary>
        private static void Finish(PlayerSaveData player, int chapter, params int[] levels)
        {
            TestGame.Finish(player, chapter, levels);
            Data.SaveProgress();
        }

        /// <summary>
        /// Sets the selected chapter and level, then calls LoadSavedWords, so SaveSolvedLetter and
        /// IsLetterSolvedBefore work on that level's letters.
        /// </summary>
        private static void Select(int chapter, int level)
        {
            GameManager.Instance.SelectedChapterNumber = chapter;
            GameManager.Instance.SelectedLevelNumber = level;
            Data.LoadSavedWords();
        }

        /// <summary>
        /// Completed wins over current, and current over locked. '?' marks an item with none of the
        /// three flags and fails the grid asserts.
        /// </summary>
        private static char State(LevelItemBindingViewModel x) => x.IsCompleted ? 'C' : x.IsCurrent ? 'U' : x.IsLocked ? 'L' : '?';
    }
}
