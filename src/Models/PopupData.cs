using System;

namespace Models
{
    /// <summary>
    /// What a popup shows and does: its text, the confirm and deny actions, and an extra number
    /// (the hint type of the tutorial popups).
    /// </summary>
    public class PopupData
    {
        public string Data { get; set; }

        public Action FirstAction { get; set; }

        public Action SecondAction { get; set; }

        public int? ExtraValue { get; set; }
    }
}
