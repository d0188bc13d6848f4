namespace ScriptableObjects
{
    public class LevelData
    {
        public int ChapterNumber;

        public int LevelNumber;

        /// <summary>
        /// A CrossWordLevel as JSON, encrypted with TrixEncryption.
        /// </summary>
        public string Data;
    }
}
