/*
 * Holds one grid cell's state and draws its letter. Setting CellValue or IsSolved redraws the text
 * right away, so the text always matches the latest pair of values. The select pulse's tweens are
 * kept in _selectTweens, so a new start or a reset stops the running pulse and puts back the
 * scales saved before it began.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using Models;
using Models.Constraints;
using OblanixComponents;
using UnityEngine;

namespace GameplayScripts
{
    /// <summary>
    /// One grid position. GameplayManager fills it from the words that cover it; its text shows the
    /// letter once solved.
    /// </summary>
    public class CrossWordCell : MonoBehaviour
    {
        #region Fields

        /// <summary>
        /// NonCell is the starting value, the same one ResetCell writes back.
        /// </summary>
        private CellValue _cellValue = CellValue.NonCell;
        private bool _isSolved;
        /// <summary>
        /// Together with _letterScale, these are the scales read just before a pulse starts and
        /// written back when it stops, so the looping tween leaves no growth behind.
        /// </summary>
        private Vector3 _scale;
        private Vector3 _letterScale;
        /// <summary>
        /// Item1 pulses the cell, Item2 the letter text, or is null when there is no letter text;
        /// null here means no pulse runs.
        /// </summary>
        private Tuple<Tweener, Tweener> _selectTweens;

        #endregion

        #region Serialized Fields

        [SerializeField] private int _positionInRow;
        [SerializeField] private int _positionInColumn;
        [SerializeField] private OblanixText _letterText;

        #endregion

        #region Properties

        public int PositionInRow
        {
            get => _positionInRow;
            set => _positionInRow = value;
        }

        public int PositionInColumn
        {
            get => _positionInColumn;
            set => _positionInColumn = value;
        }

        public OblanixText LetterText
        {
            get => _letterText;
            set => _letterText = value;
        }

        public bool IsSpecial { get; set; }

        /// <summary>
        /// The letter models of every word that crosses this cell.
        /// </summary>
        public List<LetterModel> LettersList { get; set; } = new List<LetterModel>();

        public List<string> Words { get; set; } = new List<string>();

        public CellValue CellValue
        {
            get => _cellValue;
            set
            {
                _cellValue = value;
                DrawLetter();
            }
        }

        /// <summary>
        /// Also marks the letters of every crossing word, so those words see the cell solved.
        /// </summary>
        public bool IsSolved
        {
            get => _isSolved;
            set
            {
                _isSolved = value;
                // Each crossing word's letter model takes the same flag, solved or not.
                foreach (var letter in LettersList)
                {
                    letter.IsSolved = value;
                }

                DrawLetter();
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Leaves a non-cell with new lists, since the next level reuses the cells.
        /// </summary>
        public void ResetCell()
        {
            StopSelectAnimation(_selectTweens);
            Words = new List<string>();
            // LettersList is replaced before IsSolved is cleared, so the cleared flag reaches no
            // letter models and the old words' letters keep theirs.
            LettersList = new List<LetterModel>();
            IsSpecial = false;
            IsSolved = false;
            CellValue = CellValue.NonCell;
        }

        /// <summary>
        /// Pulses the cell and its letter until StopSelectAnimation.
        /// </summary>
        public Tuple<Tweener, Tweener> StartSelectAnimation()
        {
            // Stopping first restores the saved scale, so the scale read next is the resting one
            // and not one caught mid-pulse.
            StopSelectAnimation(_selectTweens);
            _scale = transform.localScale;
            _letterScale = LetterText ? LetterText.transform.localScale : _scale;
            _selectTweens = new Tuple<Tweener, Tweener>(Pulse(transform), LetterText ? Pulse(LetterText.transform) : null);
            return _selectTweens;
        }

        /// <summary>
        /// A null tuple does nothing; any other tuple is killed and the saved scales are restored,
        /// and _selectTweens is cleared even if it held a different tuple.
        /// </summary>
        public void StopSelectAnimation(Tuple<Tweener, Tweener> selectTweens)
        {
            if (selectTweens == null)
            {
                return;
            }

            selectTweens.Item1?.Kill();
            selectTweens.Item2?.Kill();
            transform.localScale = _scale;
            if (LetterText)
            {
                LetterText.transform.localScale = _letterScale;
            }

            _selectTweens = null;
        }

        #endregion

        private static Tweener Pulse(Transform target)
        {
            var scale = target.localScale;
            // Grows x and y by 10% over 0.4 s and back, looping without end (-1); z stays, so (2,
            // 2, 1) swings to (2.2, 2.2, 1).
            return target.DOScale(new Vector3(scale.x * 1.1f, scale.y * 1.1f, scale.z), 0.4f).SetLoops(-1, LoopType.Yoyo);
        }

        private void DrawLetter()
        {
            if (LetterText)
            {
                // The value's number is read as the character code; values at or below Empty, or
                // any unsolved cell, show an empty text.
                LetterText.text = IsSolved && CellValue > CellValue.Empty ? ((char) CellValue).ToString() : string.Empty;
            }
        }
    }
}
