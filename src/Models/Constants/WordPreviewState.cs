/*
 * States a word preview can show: default, wrong, correct, duplicate, and chest outcomes.
 */
namespace Models.Constants
{
    public enum WordPreviewState
    {
        Default,
        Wrong,
        Correct,
        WordDuplicate,
        Chest,
        ChestDuplicate,
        ChestFull
    }
}
