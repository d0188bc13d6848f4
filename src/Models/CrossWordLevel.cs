using System.Collections.Generic;

namespace Models
{
    /// <summary>
    /// One crossword: its words, chest words, ring letters and grid size. Day is set on daily levels only.
    /// </summary>
    public class CrossWordLevel
    {
        public List<WordModel> WordModelList { get; set; } = new();

        public List<string> Chest { get; set; } = new();

        public List<char> Letters { get; set; } = new();

        public int TableSize { get; set; }

        public int Day { get; set; }
    }
}
