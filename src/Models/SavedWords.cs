using System.Collections.Generic;

namespace Models
{
    /// <summary>
    /// The solved letters of one level of a chapter.
    /// </summary>
    public class SavedWords
    {
        public int LevelNumber { get; set; }

        public List<SavedWordModel> SolvedWords { get; set; } = new();
    }
}
