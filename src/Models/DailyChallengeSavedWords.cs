using System.Collections.Generic;

namespace Models
{
    /// <summary>
    /// The solved letters of one day's challenge; another date means they are stale.
    /// </summary>
    public class DailyChallengeSavedWords
    {
        public int Year { get; set; }

        public int Month { get; set; }

        public int Day { get; set; }

        public List<SavedWordModel> SolvedWords { get; set; } = new();
    }
}
