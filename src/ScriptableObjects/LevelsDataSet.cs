using System.Collections.Generic;
using UnityEngine;

namespace ScriptableObjects
{
    /// <summary>
    /// Every chapter's details and every level's encrypted data, loaded from the "Levels" resource.
    /// </summary>
    public class LevelsDataSet : ScriptableObject
    {
        public List<LevelData> LevelData = new();

        public List<ChapterDetail> ChapterDetails = new();
    }
}
