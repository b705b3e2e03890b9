// Stand-in for UnityEngine.ScriptableObject and TextAsset.
using System;
using System.Text;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        public static ScriptableObject CreateInstance(Type type)
        {
            // Runs no Awake or OnEnable, which Unity calls on the new instance.
            return (ScriptableObject)Activator.CreateInstance(type, true);
        }

        public static T CreateInstance<T>() where T : ScriptableObject
        {
            return (T)CreateInstance(typeof(T));
        }
    }

    public class TextAsset : Object
    {
        private readonly byte[] _bytes;

        public TextAsset(byte[] bytes)
        {
            _bytes = bytes;
        }

        public string text
        {
            get { return Encoding.UTF8.GetString(_bytes); }
        }

        public byte[] bytes
        {
            get { return _bytes; }
        }
    }
}
