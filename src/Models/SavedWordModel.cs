/*
 * A saved word's string with its letter models; the list starts empty.
 */
using System.Collections.Generic;

namespace Models
{
    public class SavedWordModel
    {
        public string SavedWord { get; set; }

        public List<LetterModel> Letters { get; set; } = new();
    }
}
