/*
 * Names one level by its chapter and number; PlayerSaveData.CompletedLevels keeps these.
 */
namespace Models
{
    public class ChapterLevel
    {
        public int ChapterNumber { get; set; }

        public int LevelNumber { get; set; }
    }
}
