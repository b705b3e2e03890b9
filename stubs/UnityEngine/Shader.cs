// Stand-in for UnityEngine.Shader: shaders are only names here; Find gives one shader a name.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Shader : Object
    {
        private static readonly Dictionary<string, Shader> _shaders = new Dictionary<string, Shader>();

        public static Shader Find(string name)
        {
            Shader shader;
            if (!_shaders.TryGetValue(name, out shader) || shader == null)
            {
                shader = new Shader();
                shader.name = name;
                _shaders[name] = shader;
            }
            return shader;
        }
    }
}
