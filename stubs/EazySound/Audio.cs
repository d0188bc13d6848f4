// Stands in for Eazy Sound Manager (Hellmade): the kind of sound the game passes on.
namespace Hellmade.Sound
{
    public class Audio
    {
        public enum AudioType
        {
            Music,
            UiSound,
            Sound
        }
    }
}
