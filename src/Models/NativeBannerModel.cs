/*
 * Holds a banner's title, body and button texts, plus its image and icon sprites.
 */
using UnityEngine;

namespace Models
{
    public class NativeBannerModel
    {
        public string Title { get; set; }

        public string Text { get; set; }

        public string ActionText { get; set; }

        public Sprite Image { get; set; }

        public Sprite Icon { get; set; }
    }
}
