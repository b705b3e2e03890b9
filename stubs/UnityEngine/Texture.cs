// Stand-in for UnityEngine.Texture: a named image of a size, no pixels.
namespace UnityEngine
{
    public class Texture : Object
    {
        public virtual int width { get; set; }

        public virtual int height { get; set; }
    }
}
