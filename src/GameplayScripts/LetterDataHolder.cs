using System.Linq;
using Models.Constraints;
using OblanixComponents;
using UnityEngine;

namespace GameplayScripts
{
    /// <summary>
    /// One letter slot of the ring. It takes the swipe: a press starts a word, moving over another
    /// holder adds it, moving back over the previous one removes the last, and the release scores.
    /// </summary>
    public class LetterDataHolder : MonoBehaviour
    {
        #region Fields

        private CellValue _cellValue = CellValue.Null;

        #endregion

        #region Serialized Fields

        [SerializeField] private int _tutorialFillOrder;
        [SerializeField] private OblanixText _letterText;
        [SerializeField] private GameplayManager _gameplayManager;

        #endregion

        #region Properties

        public int TutorialFillOrder
        {
            get => _tutorialFillOrder;
            set => _tutorialFillOrder = value;
        }

        public OblanixText LetterText
        {
            get => _letterText;
            set => _letterText = value;
        }

        public GameplayManager GameplayManager
        {
            get => _gameplayManager;
            set => _gameplayManager = value;
        }

        /// <summary>
        /// Set while this holder is in the swiped word. GameplayManager clears it on scoring only.
        /// </summary>
        public bool IsInStack { get; set; }

        public CellValue CellValue
        {
            get => _cellValue;
            set
            {
                _cellValue = value;
                if (LetterText)
                {
                    LetterText.text = value > CellValue.Empty ? ((char) value).ToString() : string.Empty;
                }
            }
        }

        #endregion

        #region Public Methods

        public void SetCellValue(CellValue value)
        {
            CellValue = value;
        }

        public void ClearCell()
        {
            IsInStack = false;
            CellValue = CellValue.Null;
        }

        #endregion

        #region Unity Actions

        private void OnMouseDown()
        {
            if (CellValue > CellValue.Empty && GameplayManager.SwipedLetters.Count == 0)
            {
                Push();
            }
        }

        private void OnMouseEnter()
        {
            var stack = GameplayManager.SwipedLetters;
            // Only during a swipe, and an empty slot takes no letter.
            if (stack.Count == 0 || CellValue <= CellValue.Empty)
            {
                return;
            }

            if (!IsInStack)
            {
                Push();
            }
            else if (stack.Skip(1).FirstOrDefault() == this)
            {
                // Back over the previous holder: the last one leaves the word.
                stack.Peek().IsInStack = false;
                GameplayManager.PopLetter();
            }
        }

        private void OnMouseUp()
        {
            if (GameplayManager.SwipedLetters.Count > 0)
            {
                GameplayManager.CheckForScore();
            }
        }

        #endregion

        private void Push()
        {
            IsInStack = true;
            GameplayManager.PushLetter(this);
        }
    }
}
