// Stand-in for UnityEngine.Texture2D: a texture of a size, no pixels (a blank placeholder where no file is).
namespace UnityEngine
{
    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }
}
