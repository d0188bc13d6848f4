/*
 * Checks how WordModel lays its letters on the grid and that every shipped level is playable.
 * AssertPlayable is internal so DailyTests can apply the same rule to server-sent levels.
 */
using System.Collections.Generic;
using System.Linq;
using DataServices;
using Extensions;
using Models;
using Xunit;

namespace Game.Tests.Rules
{
    public class PlacementTests
    {
        [Fact]
        public void VerticalWordsRunDownAndHorizontalOnesRightToLeft()
        {
            // Point takes row then column. A vertical word from (1,2) moves down through the rows,
            // while a horizontal word from (0,4) steps left through the columns, to (0,2) for
            // three letters.
            var down = new WordModel { Word = "باد", IsVertical = true, StartPosition = Point(1, 2) }.GetLettersModel(false);
            var across = new WordModel { Word = "باد", StartPosition = Point(0, 4) }.GetLettersModel(false);

            Assert.Equal(new[] { (1, 2), (2, 2), (3, 2) }, down.Select(Cell));
            Assert.Equal(new[] { (0, 4), (0, 3), (0, 2) }, across.Select(Cell));
            Assert.DoesNotContain(down.Concat(across), x => x.IsSolved);
        }

        [Fact]
        public void ShippedLevelsFitTheirGridAndRing()
        {
            using var game = new TestGame();
            var levels = GameDataService.Instance.LevelsDataSet.LevelData;

            Assert.Equal(5, levels.Count(x => x.ChapterNumber == 1));
            Assert.Equal(10, levels.Count(x => x.ChapterNumber == 2));
            foreach (var level in levels)
            {
                // Each level is loaded again through GetLevelData rather than checked from the raw
                // data-set entry.
                AssertPlayable(GameDataService.Instance.GetLevelData(level.ChapterNumber, level.LevelNumber));
            }
        }

        /// <summary>
        /// Each word ends at its EndPosition inside the grid, crossing words share their letter, and
        /// every level and chest word can be swiped from the ring's letters.
        /// </summary>
        internal static void AssertPlayable(CrossWordLevel level)
        {
            // The grid maps each cell to the letter already placed there, across all words of the
            // level.
            var grid = new Dictionary<(int, int), char>();
            Assert.NotEmpty(level.WordModelList);
            foreach (var word in level.WordModelList)
            {
                var letters = word.GetLettersModel(false);
                // EndPosition is wrapped in a LetterModel so the same Cell helper can compare it
                // with the last letter's cell.
                Assert.Equal(Cell(letters.Last()), Cell(new LetterModel { LetterPosition = word.EndPosition }));
                for (var i = 0; i < word.Word.Length; i++)
                {
                    var cell = Cell(letters[i]);
                    Assert.InRange(cell.Item1, 0, level.TableSize - 1);
                    Assert.InRange(cell.Item2, 0, level.TableSize - 1);
                    // Passing the current letter as the default makes an empty cell pass. An
                    // occupied cell must already hold the same letter, so two crossing words agree
                    // on their shared letter.
                    Assert.Equal(grid.GetValueOrDefault(cell, word.Word[i]), word.Word[i]);
                    grid[cell] = word.Word[i];
                }
            }

            foreach (var word in level.WordModelList.Select(x => x.Word).Concat(level.Chest))
            {
                // Each word gets a fresh copy of the ring letters, and Remove uses up one letter
                // per match. A word that needs a letter twice therefore needs it twice in the
                // ring.
                var ring = level.Letters.ToList();
                Assert.All(word.ReplaceAeKolahdarWithA(), x => Assert.True(ring.Remove(x), $"{word} is not in the ring"));
            }
        }

        private static UnityPoint Point(int row, int column) => new UnityPoint { PositionInRow = row, PositionInColumn = column };

        private static (int, int) Cell(LetterModel x) => (x.LetterPosition.PositionInRow, x.LetterPosition.PositionInColumn);
    }
}
