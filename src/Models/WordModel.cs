using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace Models
{
    /// <summary>
    /// A vertical word runs down from StartPosition; a horizontal one runs right to left, so its start
    /// column is the larger one.
    /// </summary>
    public class WordModel
    {
        #region properties

        public string Word { get; set; }

        public bool IsVertical { get; set; }

        public bool IsSpecial { get; set; }

        public UnityPoint StartPosition { get; set; }

        public UnityPoint EndPosition { get; set; }

        public List<LetterModel> Letters { get; set; } = new();

        /// <summary>
        /// Solved when every letter is, so letters solved through a crossing word count too.
        /// </summary>
        [JsonIgnore]
        public bool IsSolved => Letters.All(x => x.IsSolved);

        #endregion

        #region methods

        /// <summary>
        /// One letter model per character of Word, placed from StartPosition.
        /// </summary>
        public List<LetterModel> GetLettersModel(bool isSolved)
        {
            return Word.Select((_, i) => new LetterModel
            {
                LetterPosition = new UnityPoint
                {
                    PositionInRow = StartPosition.PositionInRow + (IsVertical ? i : 0),
                    PositionInColumn = StartPosition.PositionInColumn - (IsVertical ? 0 : i)
                },
                IsSolved = isSolved
            }).ToList();
        }

        #endregion
    }
}
