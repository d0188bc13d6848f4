using System.Collections.Generic;
using System.Linq;
using DataServices;
using GameplayScripts;
using Infrastructure;
using Models;
using Models.Constants;
using Utilities;
using UnityEngine;
using Xunit;
using static Game.Tests.TestGame;
using CellValue = Models.Constraints.CellValue;

namespace Game.Tests.Jobs
{
    public class GameplayJobsTests
    {
        [Fact]
        public void SwipedWordsFillTheirCellsAndCrossedWordsCountAsSolved()
        {
            using var game = new TestGame();
            var level = Open(2, 2);
            var crossed = level.WordModelList.Single(w => Cells(w).All(c => level.WordModelList.Any(x => x != w && Cells(x).Contains(c))));

            foreach (var word in level.WordModelList.Where(x => x != crossed))
            {
                Assert.Contains($"preview: {word.Word} (Correct)", Do("swipe " + word.Word));
                Assert.All(Cells(word).Select((c, i) => (c, i)), x =>
                {
                    var cell = Grid()[x.c];
                    Assert.True(cell.IsSolved);
                    Assert.Equal((CellValue) word.Word[x.i], cell.CellValue);
                });
            }

            Assert.Contains("panels: NormalWinboard", Do("screen"));
        }

        [Fact]
        public void WrongDuplicateAndChestWordsGetTheirPreviews()
        {
            using var game = new TestGame();
            var level = Open(1, 4);
            var word = level.WordModelList[0].Word;
            var solved = Grid().Values.Count(x => x.IsSolved);

            Assert.Contains($"preview: {Wrong(level)} (Wrong)", Do("swipe " + Wrong(level)));
            Assert.Equal(solved, Grid().Values.Count(x => x.IsSolved));
            Do("swipe " + word);
            Assert.Contains($"preview: {word} (Duplicate)", Do("swipe " + word));
            Assert.Contains($"preview: {level.Chest[0]} (Chest)", Do("swipe " + level.Chest[0]));
            Assert.Contains($"preview: {level.Chest[0]} (Duplicate)", Do("swipe " + level.Chest[0]));
            Assert.Contains(level.Chest[0], GameManager.Instance.PlayerSaveData.PlayerChest);
            Assert.Equal((1, 1000), (GameManager.Instance.PlayerSaveData.CurrentChestWordsCount, GameManager.Instance.PlayerSaveData.PlayerCoin));
        }

        [Fact]
        public void CorrectWordsInARowShowComboBanners()
        {
            using var game = new TestGame();
            var words = Open(1, 4).WordModelList.Select(x => x.Word).ToList();
            var combo = Object.FindObjectOfType<ComboMessageManager>().GetComponentsInChildren<Animator>();
            int Banners() => combo.Sum(x => x.Triggers.Count(t => t == "ShowCombo"));

            Do("swipe " + words[0]);
            Assert.Equal(0, Banners());
            Do("swipe " + words[1]);
            Assert.Equal(1, Banners());
            Do("swipe " + Wrong(GameDataService.Instance.GetLevelData(1, 4)), "swipe " + words[2]);
            Assert.Equal(1, Banners());
        }

        [Fact]
        public void EachHintRevealsLettersForAStoredHintOrItsCost()
        {
            using var game = new TestGame();
            var level = Open(1, 4);
            var player = GameManager.Instance.PlayerSaveData;
            int Solved() => Grid().Values.Count(x => x.IsSolved);

            Do("click SimpleHintButton");
            Assert.Equal((1, 0, 1000), (Solved(), player.SimpleHint, player.PlayerCoin));
            Do("click SimpleHintButton");
            Assert.Equal((2, 960), (Solved(), player.PlayerCoin));
            Do("click MultiHintButton");
            Assert.All(level.WordModelList, w => Assert.Contains(Cells(w), c => Grid()[c].IsSolved));
            Assert.Equal(0, player.MultiHint);
            var hidden = Grid().First(x => x.Value.CellValue > CellValue.Empty && !x.Value.IsSolved).Key;
            Do("click AdvancedHintButton", $"tap {hidden.Item1} {hidden.Item2}");
            Assert.True(Grid()[hidden].IsSolved);
            Assert.Equal((0, 960), (player.AdvanceHint, player.PlayerCoin));
        }

        [Fact]
        public void ShuffleReordersTheRingLetters()
        {
            using var game = new TestGame();
            Open(1, 4);
            var ring = Ring();

            for (var i = 0; i < 10 && Ring() == ring; i++)
            {
                Do("click ShuffleRingButton");
            }

            Assert.NotEqual(ring, Ring());
            Assert.Equal(ring.OrderBy(x => x), Ring().OrderBy(x => x));
        }

        [Fact]
        public void LastWordEndsTheLevelWithItsRewardSavedAndOpensTheNext()
        {
            using var game = new TestGame();
            var level = Open(1, 4);

            var screen = Do(level.WordModelList.Select(x => "swipe " + x.Word).Append("screen").ToArray());
            Assert.Contains("panels: NormalWinboard", screen);
            Assert.Contains("CoinRewardText=10", screen);
            Assert.Contains("chapter 1 level 5", Do("click NextLevelButton", "screen"));
            EngineLoop.Reset();
            Assert.Contains("coins 1010", Start());
            Assert.Contains(Player().CompletedLevels, x => x.ChapterNumber == 1 && x.LevelNumber == 4);
            Assert.Contains("IsCurrent", Do("click ShowChaptersButton", "click FirstChapter", "screen").Split('\n').Single(x => x.Contains("LevelItem 5")));
        }

        [Fact]
        public void LastLevelOfAChapterEndsItAndAsksForARating()
        {
            using var game = new TestGame();
            var level = Open(1, 5);
            var asked = OblanixRate.TimesAsked;

            var screen = Do(level.WordModelList.Select(x => "swipe " + x.Word).Append("screen").ToArray());
            Assert.Contains("panels: EndChapterWinboard", screen);
            Assert.Contains("TitleText=پایان مسافرت ایران", screen);
            Assert.Contains("popup pre_RatingPopup", Do("click MenuButton", "screen"));
            screen = Do("click ConfirmButton", "screen");
            Assert.Equal(asked + 1, OblanixRate.TimesAsked);
            Assert.Contains("view Chapters: FirstFlag=spr_EnabledFlag SecondFlag=spr_CurrentFlag", screen);
            Assert.Equal(2, GameManager.Instance.PlayerSaveData.LastSolvedChapterNumber);
        }

        [Fact]
        public void FullChestOpensFromItsButtonAndPaysWhenClaimed()
        {
            using var game = new TestGame();
            Open(1, 4, x => x.CurrentChestWordsCount = 10);

            Do("click ChestButton", "click ButtonShowChestItem", "click CloseButton");
            var screen = Do("click ChestButton", "click ButtonShowChestItem", "screen");
            Assert.Contains("panels: ChestProgressPopup", screen);
            Assert.Contains("BuyChest3Button", screen);
            Assert.Contains("ProgressText=10 / 10", screen);
            Assert.Single(Do("click BuyChest1Button", "screen").Split('\n'), x => x.StartsWith("popup pre_InfoPopup"));
            Do("click ConfirmButton");
            screen = Do("click ClaimButton", "screen");
            Assert.Contains("coins 1050", screen);
            Assert.DoesNotContain("ChestProgressPopup", screen);
            Assert.Equal(0, GameManager.Instance.PlayerSaveData.CurrentChestWordsCount);
        }

        [Fact]
        public void TutorialLeadsANewPlayerThroughTheFirstLevels()
        {
            using var game = new TestGame();
            Start();
            var words = GameDataService.Instance.GetLevelData(1, 1).WordModelList.Select(x => x.Word).ToList();
            var first = words.First(x => x.Length == 3);
            Do("click GoogleDeny", "click CloseButton", "click ShowChaptersButton", "click FirstChapter", "click CellButton 1");

            Assert.Contains("popup pre_TutorialStep1", Do("click ConfirmMessage", "screen"));
            var other = words.First(x => x != first);
            Assert.Contains($"preview: {other} (Default)", Do("click ConfirmMessage", "swipe " + other));
            Assert.DoesNotContain(Grid().Values, x => x.IsSolved);
            Assert.Contains("popup pre_TutorialStep2", Do("swipe " + first, "screen"));
            Assert.Equal(TutorialStep.SecondStep, Player().TutorialStep);
            Do(words.Where(x => x != first).Select(x => "swipe " + x).Prepend("click ConfirmMessage").ToArray());
            Assert.Equal(TutorialStep.ThirdStep, GameManager.Instance.PlayerSaveData.TutorialStep);
            Assert.Contains("popup pre_TutorialSimpleHint: HintCount=1 HintCost=40", Do("click NextLevelButton", "screen"));
            Do("click ConfirmMessage");
            Assert.Equal((TutorialStep.FourthStep, 0), (GameManager.Instance.PlayerSaveData.TutorialStep, GameManager.Instance.PlayerSaveData.SimpleHint));
            Assert.Single(Grid().Values, x => x.IsSolved);
        }

        /// <summary>Starts a player past the tutorial, with 1000 coins, on the given level of a chapter reached.</summary>
        private static CrossWordLevel Open(int chapter, int level, System.Action<PlayerSaveData> more = null)
        {
            Start(x =>
            {
                x.PlayerCoin = 1000;
                x.TutorialStep = TutorialStep.Finished;
                x.PlayerChest.Add("-");
                x.LastSolvedChapterNumber = chapter;
                Finish(x, 1, Enumerable.Range(1, chapter == 1 ? level - 1 : 5).ToArray());
                Finish(x, 2, Enumerable.Range(1, chapter == 2 ? level - 1 : 0).ToArray());
                more?.Invoke(x);
            });
            Do("click ShowChaptersButton", chapter == 1 ? "click FirstChapter" : "click SecondChapter", "click CellButton " + level);
            Assert.Equal((chapter, level), (GameManager.Instance.SelectedChapterNumber, GameManager.Instance.SelectedLevelNumber));
            return GameDataService.Instance.GetLevelData(chapter, level);
        }

        internal static Dictionary<(int, int), CrossWordCell> Grid()
        {
            return Object.FindObjectsOfType<CrossWordCell>().ToDictionary(x => (x.PositionInRow, x.PositionInColumn));
        }

        internal static List<(int, int)> Cells(WordModel word)
        {
            return word.GetLettersModel(false).Select(x => (x.LetterPosition.PositionInRow, x.LetterPosition.PositionInColumn)).ToList();
        }

        /// <summary>Two ring letters that make neither a level word nor a chest word.</summary>
        internal static string Wrong(CrossWordLevel level)
        {
            var letters = level.Letters;
            return letters.SelectMany((a, i) => letters.Where((_, j) => j != i).Select(b => $"{a}{b}"))
                .First(x => !level.WordModelList.Any(w => w.Word == x) && !level.Chest.Contains(x));
        }

        private static string Ring() => Do("screen").Split('\n').Single(x => x.StartsWith("ring:"));
    }
}
