// Stand-in for the Unity engine (art assets: Sprite, Texture2D, AudioClip, Font ...): blank objects with a name.
namespace UnityEngine
{
    public class Texture : Object
    {
        public int width { get; protected set; }

        public int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        /// <summary>No image decoding here: the texture stays blank; true when there are bytes.</summary>
        public bool LoadImage(byte[] data) => data != null && data.Length > 0;
    }

    public class Sprite : Object
    {
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) => new Sprite { name = texture?.name };
    }

    public class AudioClip : Object
    {
    }

    public class Font : Object
    {
    }

    public class Material : Object
    {
    }

    public class Shader : Object
    {
    }

    public class RuntimeAnimatorController : Object
    {
    }
}
