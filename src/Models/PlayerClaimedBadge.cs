namespace Models
{
    /// <summary>
    /// How many badges of a month the player has claimed.
    /// </summary>
    public class PlayerClaimedBadge
    {
        public int Year { get; set; }

        public int Month { get; set; }

        public int ClaimedBadges { get; set; }
    }
}
