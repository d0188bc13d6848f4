using Newtonsoft.Json;
using UnityEngine;

namespace ScriptableObjects
{
    public class ChapterDetail
    {
        public int ChapterNumber;

        public string ChapterName;

        /// <summary>
        /// Art, not in the JSON: left null here.
        /// </summary>
        [JsonIgnore]
        public Sprite ChapterBackGround;

        public int LevelReward;

        public int EndChapterReward;
    }
}
