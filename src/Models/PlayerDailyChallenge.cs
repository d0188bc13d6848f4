namespace Models
{
    /// <summary>
    /// A player's daily challenge of one Persian-calendar day.
    /// </summary>
    public class PlayerDailyChallenge
    {
        public int Year { get; set; }

        public int Month { get; set; }

        public int Day { get; set; }

        public bool Solved { get; set; }

        public int TryCount { get; set; }

        public int StarsCount { get; set; }
    }
}
