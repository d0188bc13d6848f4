/*
 * Builds a 42-cell Persian-calendar month grid and marks each day with the stars of its solved
 * daily challenge. CalculateCalendar converts a DateTime to a Persian year, month and day, and
 * loads that month's challenges. It then lays the days into the cells, starting at the cell that
 * matches the month's first weekday, and reports success or failure through a callback. The
 * next-month and previous-month delegates, wired in Awake, rebuild the grid for the neighbouring
 * month from the stored Year, Month and Day. Today's highlight and CurrentMonthName depend on an
 * earlier call with isNowDateTime true.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using DataServices;
using DG.Tweening;
using Models;
using TMPro;
using UI.InGame;
using UnityEngine;
using UnityEngine.UI;
using Utilities;

namespace Controllers
{
    public class CalendarController : MonoBehaviour
    {
        #region SerializeFields
        [SerializeField]
        private List<CalendarCell> _calendarCells;

        public List<CalendarCell> CalendarCells
        {
            get => _calendarCells;
            set => _calendarCells = value;
        }
        #endregion

        /// <summary>
        /// Year, Month and Day hold the Persian date of the month last shown. The Current fields
        /// keep the date from the last call with isNowDateTime true and stay zero until then.
        /// </summary>
        public int Year;
        public int CurrentYear;
        public int Month;
        public int CurrentMonth;
        public int Day;
        public int CurrentDay;
        public Action<Action<bool>> OnNextMonthClick { get; set; }
        public Action<Action<bool>> OnPreviousMonthClick { get; set; }
        public string MonthName { get; set; }
        public string CurrentMonthName { get; set; }
        public string DayName { get; set; }
        
        
        private readonly PersianCalendar _persian = new PersianCalendar();    

        private void Awake()
        {
            // Outside callers invoke these delegates with a result callback. They are only set
            // here, so they are null before Awake runs.
            OnNextMonthClick = NextMonthClick;
            OnPreviousMonthClick = PreviousMonthClick;
        }
        public void CalculateCalendar(DateTime selectedDateTime, bool isNowDateTime, Action<bool> onSetCalendarData)
        {
            try
            {
                Year = _persian.GetYear(selectedDateTime);
                Month = _persian.GetMonth(selectedDateTime);
                Day = _persian.GetDayOfMonth(selectedDateTime);
                var dailyChallenges = DailyChallengeDataService.Instance.GetDailyChallengesOfMonth(Year, Month);
                if (isNowDateTime)
                {
                    CurrentYear = Year;
                    CurrentMonth = _persian.GetMonth(selectedDateTime);
                    CurrentDay = Day;
                    DayName = GetDayName(Day);
                }
                MonthName = GetMonthName(Month);
                // CurrentMonth is zero until a call with isNowDateTime true, which makes this an
                // empty string.
                CurrentMonthName = GetMonthName(CurrentMonth);
                
                var daysOfMonth = _persian.GetDaysInMonth(Year, Month);
                
                // Steps back to the first day of the Persian month and takes its weekday, where
                // Sunday is 0 and Saturday is 6.
                var dayOfFirstDate = (int) selectedDateTime.AddDays(-(Day - 1)).DayOfWeek;
                
                // Grid columns start on Saturday: Saturday maps to cell 1, Sunday to cell 2 and
                // Friday to cell 7. A month starting on Tuesday (2) begins at cell 4.
                var firstDayCellNumber = dayOfFirstDate == 6 ? 1 : dayOfFirstDate + 2;
                
                
                // The 42 cells are six weeks of seven days, enough for any month start and length.
                for (var i = 1; i <= 42; i++)
                {
                    var calendarCell = CalendarCells.FirstOrDefault(x => x.CellNumber == i);
                    // A missing cell ends the method here without invoking onSetCalendarData.
                    if (calendarCell == null)
                        return;
                        
                    // With the first day at cell 4 and 31 days, cells 4 to 34 show days 1 to 31
                    // and all other cells are hidden.
                    if (i >= firstDayCellNumber && i < firstDayCellNumber + daysOfMonth)
                    {
                        calendarCell.CellContainer.gameObject.SetActive(true);
                        var dayNumber = i - firstDayCellNumber + 1;
                        
                        calendarCell.DayNumber.text = dayNumber.ToString();

                        // Highlights only today, and only while the shown month and year are the
                        // current ones.
                        calendarCell.CellBackground.enabled = dayNumber == CurrentDay && Month == CurrentMonth && Year == CurrentYear;
                        
                        // Only solved challenges count, so a day without one gets zero stars.
                        var solvedChallenge = dailyChallenges.FirstOrDefault(x => x.Day == dayNumber && x.Solved);
                        
                        calendarCell.SetCellStar(solvedChallenge?.StarsCount ?? 0);
                    }
                    else
                    {
                        calendarCell.CellContainer.gameObject.SetActive(false);
                        calendarCell.DayNumber.text = string.Empty;
                    }
                }
                
                onSetCalendarData.Invoke(true);
            }
            catch (Exception)
            {
                // Any exception, from the data service or the calendar conversion, reports false.
                onSetCalendarData.Invoke(false);
            }
        }

        /// <summary>
        /// Maps Persian month numbers 1 to 12 to fixed names; any other value gives an empty
        /// string.
        /// </summary>
        private string GetMonthName(int month)
        {
            return month switch
            {
                1 => "فروردین",
                2 => "اردیبهشت",
                3 => "خرداد",
                4 => "تیر",
                5 => "مرداد",
                6 => "شهریور",
                7 => "مهر",
                8 => "آبان",
                9 => "آذر",
                10 => "دی",
                11 => "بهمن",
                12 => "اسفند",
                _ => string.Empty
            };
        }

        private string GetDayName(int day) => day.ToString();
        
        private void PreviousMonthClick(Action<bool> isSuccess)
        {
            // Month 1 wraps to month 12 of the previous year. The day carries over and is clamped
            // by ToPersianDateTime, and so is the year-end wrap in NextMonthClick.
            CalculateCalendar(Month == 1 ? ToPersianDateTime(Year-1, 12, Day) : ToPersianDateTime(Year, Month-1, Day), false, isSuccess);
        }

        private void NextMonthClick(Action<bool> isSuccess)
        { 
            CalculateCalendar(Month == 12 ? ToPersianDateTime(Year+1, 1, Day) : ToPersianDateTime(Year, Month+1, Day), false, isSuccess);
        }

        /// <summary>
        /// Clamps the day to the length of the target month before conversion. Months 7 to 12 have
        /// at most 30 days, and month 12 has 29 in a non-leap year. For example, day 31 in month 12
        /// of a non-leap year becomes 30, then 29.
        /// </summary>
        private DateTime ToPersianDateTime(int year, int month, int day)
        {
            if (month > 6 && day >= 31)
            { 
                day = 30;
            }
            
            if (!_persian.IsLeapYear(year) && month == 12 && day == 30)
            {
                day = 29;
            }

            return _persian.ToDateTime(year, month, day, 0, 0, 0, 0);
        }
        
        #region Editor

        /// <summary>
        /// Editor reset callback: refills the cell list from child components when it is missing or
        /// holds fewer entries than this object has children.
        /// </summary>
        private void Reset()
        {
            if (CalendarCells == null || CalendarCells.Count < transform.childCount)
            {
                CalendarCells = new List<CalendarCell>(transform.childCount);
                CalendarCells = GetComponentsInChildren<CalendarCell>().ToList();
            }
        }

        #endregion
    }
}
