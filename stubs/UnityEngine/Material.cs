// Stand-in for UnityEngine.Material: a shader and a main texture, no rendering.
namespace UnityEngine
{
    public class Material : Object
    {
        public Material(Shader shader)
        {
            this.shader = shader;
            name = string.Empty;
        }

        public Material(Material source)
        {
            shader = source.shader;
            mainTexture = source.mainTexture;
            name = source.name;
        }

        public Shader shader { get; set; }

        public Texture mainTexture { get; set; }
    }
}
