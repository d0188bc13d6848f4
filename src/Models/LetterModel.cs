/*
 * Records where one letter sits and whether it is already solved.
 */
namespace Models
{
    public class LetterModel
    {
        public UnityPoint LetterPosition { get; set; }

        public bool IsSolved { get; set; }
    }
}
