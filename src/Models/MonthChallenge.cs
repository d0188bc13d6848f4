namespace Models
{
    /// <summary>
    /// A downloaded month of daily levels, kept encrypted as the server sent them.
    /// </summary>
    public class MonthChallenge
    {
        public int Year { get; set; }

        public int Month { get; set; }

        public string LevelsString { get; set; }
    }
}
