/*
 * Covers the daily challenge: star scoring by try count, the Persian-calendar grid drawn by
 * CalendarController, and loading a month of levels from the level server. Calendar() builds a
 * bare controller with 42 numbered cells, six rows of seven days, each with a day text, a
 * background image and three star images. The tests read that cell state after CalculateCalendar
 * or the month-step handlers. Load wraps the callback-based LoadDailyChallenges and steps the
 * engine until the callback fires.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Controllers;
using DataServices;
using Infrastructure;
using Models;
using Newtonsoft.Json;
using OblanixComponents;
using UI.InGame;
using UnityEngine;
using UnityEngine.UI;
using Utilities;
using Xunit;

namespace Game.Tests.Rules
{
    public class DailyTests
    {
        /// <summary>
        /// PersianCalendar converts Persian year, month and day into the DateTime that
        /// CalculateCalendar takes, and converts back for the comparisons.
        /// </summary>
        private static readonly PersianCalendar Persian = new PersianCalendar();

        private static DailyChallengeDataService Daily => DailyChallengeDataService.Instance;

        [Fact]
        public void StarsDropAfterFiveAndAfterFifteenTries()
        {
            using var game = new TestGame();

            // The boundaries are inclusive: up to 5 tries earns 3 stars, 6 to 15 tries earns 2,
            // and 16 or more earns 1.
            Assert.Equal(3, Daily.GetStarsCount(5));
            Assert.Equal(2, Daily.GetStarsCount(6));
            Assert.Equal(2, Daily.GetStarsCount(15));
            Assert.Equal(1, Daily.GetStarsCount(16));
        }

        [Fact]
        public void CalendarShowsEachMonthsLength()
        {
            using var game = new TestGame();
            TestGame.Player();
            var calendar = Calendar();

            // Persian months 1 to 6 have 31 days and months 7 to 11 have 30. Month 12 has 29 days,
            // or 30 in a leap year such as 1403.
            Assert.Equal(31, ShownDays(calendar, 1402, 1));
            Assert.Equal(31, ShownDays(calendar, 1402, 6));
            Assert.Equal(30, ShownDays(calendar, 1402, 7));
            Assert.Equal(29, ShownDays(calendar, 1402, 12));
            Assert.Equal(30, ShownDays(calendar, 1403, 12));
        }

        [Fact]
        public void CalendarWeekStartsOnSaturdayAndMarksTodayAndStars()
        {
            using var game = new TestGame();
            // Day 2 of Farvardin 1403 is saved as solved with two stars, so its cell must show two
            // active stars.
            TestGame.Player().PlayerDailyChallenges.Add(new PlayerDailyChallenge { Year = 1403, Month = 1, Day = 2, Solved = true, StarsCount = 2 });
            var calendar = Calendar();

            // 1 Farvardin 1403 was a Wednesday: the fifth cell of a week from Saturday.
            calendar.CalculateCalendar(Persian.ToDateTime(1403, 1, 3, 0, 0, 0, 0), true, Assert.True);
            // Cell index i has CellNumber i+1, so with day 1 at index 4, day d sits at index d+3.
            // Index 3 is blank, index 5 is day 2 with its two stars, and today (the 3rd) is
            // CellNumber 7, the only highlighted visible cell, with all stars inactive.
            var cells = calendar.CalendarCells;
            Assert.False(cells[3].CellContainer.gameObject.activeSelf);
            Assert.Equal("1", cells[4].DayNumber.text);
            Assert.Equal(new[] { 7 }, cells.Where(x => x.CellBackground.enabled && x.CellContainer.gameObject.activeSelf).Select(x => x.CellNumber));
            Assert.Equal(new[] { true, true, false }, cells[5].Stars.Select(x => x.sprite == OblanixResource.Sprites.spr_CalendarActiveStar));
            Assert.All(cells[6].Stars, x => Assert.Equal(OblanixResource.Sprites.spr_CalendarInactiveStar, x.sprite));
        }

        [Fact]
        public void MonthStepsWrapTheYearAndKeepTheDayInTheMonth()
        {
            using var game = new TestGame();
            TestGame.Player();
            var calendar = Calendar();

            // Starting from 31 Shahrivar (month 6), the next month has only 30 days, so the day is
            // clamped to 30.
            calendar.CalculateCalendar(Persian.ToDateTime(1402, 6, 31, 0, 0, 0, 0), true, Assert.True);
            calendar.OnNextMonthClick(Assert.True);
            Assert.Equal((1402, 7, 30), (calendar.Year, calendar.Month, calendar.Day));
            calendar.OnPreviousMonthClick(Assert.True);
            // Back in month 6, the highlighted cell is day 31, the date first passed in, not the
            // clamped day 30.
            Assert.Equal(new[] { "31" }, calendar.CalendarCells.Where(x => x.CellBackground.enabled && x.CellContainer.gameObject.activeSelf).Select(x => x.DayNumber.text));
            // From 30 Bahman 1402, Esfand has 29 days, so the day clamps to 29. The next step
            // wraps to Farvardin 1403 and keeps 29, and stepping back returns to Esfand 1402.
            calendar.CalculateCalendar(Persian.ToDateTime(1402, 11, 30, 0, 0, 0, 0), false, Assert.True);
            calendar.OnNextMonthClick(Assert.True);
            Assert.Equal((1402, 12, 29), (calendar.Year, calendar.Month, calendar.Day));
            calendar.OnNextMonthClick(Assert.True);
            Assert.Equal((1403, 1, 29), (calendar.Year, calendar.Month, calendar.Day));
            calendar.OnPreviousMonthClick(Assert.True);
            Assert.Equal((1402, 12, 29), (calendar.Year, calendar.Month, calendar.Day));
        }

        [Fact]
        public void MonthOfDailyLevelsComesFromTheLevelServer()
        {
            using var game = new TestGame(server: true);
            TestGame.Player();
            var result = Load();

            // On success the message is null, and the returned date serves as today for every
            // check below.
            Assert.Equal((true, null), (result.Item1, result.Item3));
            var today = result.Item2.Value;
            // The loaded month is saved as JSON under the ES3 key "DailyChallenge", and its year
            // and month must be today's Persian ones.
            var saved = JsonConvert.DeserializeObject<MonthChallenge>(ES3.Load<string>("DailyChallenge"));
            Assert.Equal((Persian.GetYear(today), Persian.GetMonth(today)), (saved.Year, saved.Month));
            CrossWordLevel level = null;
            Daily.GetCurrentDayChallenge((x, words, solved, message) => level = x);
            // The level arrives through a callback, so the engine is stepped until it is set. It
            // must be today's day and must pass the same playability rule as the shipped levels.
            TestGame.StepUntil(() => level != null);
            Assert.Equal(Persian.GetDayOfMonth(today), level.Day);
            PlacementTests.AssertPlayable(level);
        }

        [Fact]
        public void DailyLoadReportsTheErrorWhenTheServerIsDown()
        {
            using var game = new TestGame();
            TestGame.Player();

            // Without the server flag, loading fails with no date and the text of error 201.
            Assert.Equal((false, null, StaticValues.ErrorMessage(201)), Load());
        }

        private static (bool, DateTime?, string) Load()
        {
            (bool, DateTime?, string)? result = null;
            Daily.LoadDailyChallenges((ok, date, message) => result = (ok, date, message));
            TestGame.StepUntil(() => result != null);
            return result.Value;
        }

        private static int ShownDays(CalendarController calendar, int year, int month)
        {
            calendar.CalculateCalendar(Persian.ToDateTime(year, month, 1, 0, 0, 0, 0), false, Assert.True);
            // Only cells with an active container are counted, so blank leading and trailing cells
            // drop out and the count equals the month's length.
            return calendar.CalendarCells.Count(x => x.CellContainer.gameObject.activeSelf);
        }

        private static CalendarController Calendar()
        {
            var calendar = new GameObject("calendar").AddComponent<CalendarController>();
            calendar.CalendarCells = Enumerable.Range(1, 42).Select(n =>
            {
                var cell = new GameObject("cell").AddComponent<CalendarCell>();
                cell.transform.SetParent(calendar.transform);
                cell.CellNumber = n;
                // CellContainer is the cell's own transform, so activeSelf on the cell's
                // GameObject is what the tests read as visible. The star images are separate,
                // unparented GameObjects.
                cell.CellContainer = cell.transform;
                cell.DayNumber = cell.gameObject.AddComponent<OblanixText>();
                cell.CellBackground = cell.gameObject.AddComponent<Image>();
                cell.Stars = new List<Image> { new GameObject().AddComponent<Image>(), new GameObject().AddComponent<Image>(), new GameObject().AddComponent<Image>() };
                return cell;
            }).ToList();
            return calendar;
        }
    }
}
