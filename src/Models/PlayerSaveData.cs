using System;
using System.Collections.Generic;
using Models.Constants;

namespace Models
{
    /// <summary>
    /// Everything saved of a player, as JSON under the "PlayerSaveData" key.
    /// </summary>
    public class PlayerSaveData
    {
        #region properties

        public int PlayerCoin { get; set; }

        /// <summary>
        /// One hint of each kind for the tutorial steps that use them.
        /// </summary>
        public int SimpleHint { get; set; } = 1;

        public int AdvanceHint { get; set; } = 1;

        public int MultiHint { get; set; } = 1;

        public int ChestLevel { get; set; }

        public int CurrentChestWordsCount { get; set; }

        public List<string> PlayerChest { get; set; } = new();

        public TutorialStep TutorialStep { get; set; }

        public List<ChapterLevel> CompletedLevels { get; set; } = new();

        /// <summary>
        /// The chapter the player has reached: chapter N opens once this is at least N.
        /// </summary>
        public int LastSolvedChapterNumber { get; set; } = 1;

        public List<PlayerDailyChallenge> PlayerDailyChallenges { get; set; } = new();

        public List<PlayerClaimedBadge> PlayerClaimedBadges { get; set; } = new();

        /// <summary>
        /// Time of the last wheel spin.
        /// </summary>
        public DateTime WheelsFortune { get; set; }

        public bool IsTelegramVisited { get; set; }

        public bool IsInstagramVisited { get; set; }

        public bool IsGameShared { get; set; }

        public bool IsGameRated { get; set; }

        #endregion
    }
}
