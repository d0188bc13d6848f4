/*
 * A calendar day cell. Its number, container, day label, background and star images are serialized
 * fields behind settable properties. SetCellStar shows a star count by giving each star image one
 * of the two calendar star sprites from OblanixResource.
 */
using System.Collections.Generic;
using OblanixComponents;
using UnityEngine;
using UnityEngine.UI;
using Utilities;

namespace UI.InGame
{
    /// <summary>
    /// One day of the daily-challenge calendar grid, numbered 1 to 42 by CalendarController.
    /// </summary>
    public class CalendarCell : MonoBehaviour
    {
        #region SerializeFields

        [SerializeField] private int _cellNumber;
        [SerializeField] private Transform _cellContainer;
        [SerializeField] private OblanixText _dayNumber;
        [SerializeField] private Image _cellBackground;
        /// <summary>
        /// SetCellStar lights these from index 0 upward, so the list order sets which stars light
        /// first.
        /// </summary>
        [SerializeField] private List<Image> _stars;

        public int CellNumber
        {
            get => _cellNumber;
            set => _cellNumber = value;
        }

        public Transform CellContainer
        {
            get => _cellContainer;
            set => _cellContainer = value;
        }

        public OblanixText DayNumber
        {
            get => _dayNumber;
            set => _dayNumber = value;
        }

        public Image CellBackground
        {
            get => _cellBackground;
            set => _cellBackground = value;
        }

        public List<Image> Stars
        {
            get => _stars;
            set => _stars = value;
        }

        #endregion

        /// <summary>
        /// The first starsCount stars get the active sprite, the rest the inactive one.
        /// </summary>
        public void SetCellStar(int starsCount)
        {
            // A starsCount of 0 or less leaves every star inactive, and one at or above
            // Stars.Count lights them all. For example, 2 with three stars gives active, active,
            // inactive.
            for (var i = 0; i < Stars.Count; i++)
            {
                Stars[i].sprite = i < starsCount ? OblanixResource.Sprites.spr_CalendarActiveStar : OblanixResource.Sprites.spr_CalendarInactiveStar;
            }
        }
    }
}
