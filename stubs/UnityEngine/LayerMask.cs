// Stand-in for UnityEngine.LayerMask: a bit mask, and layer numbers by name (Unity's built-in
// layers, the project's own layers numbered from 8 in the order they are first named).
using System.Collections.Generic;

namespace UnityEngine
{
    public struct LayerMask
    {
        private static readonly List<string> _layers = new List<string>
        {
            "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", ""
        };

        private int _mask;

        public int value
        {
            get { return _mask; }
            set { _mask = value; }
        }

        public static implicit operator int(LayerMask mask)
        {
            return mask._mask;
        }

        public static implicit operator LayerMask(int intVal)
        {
            LayerMask mask;
            mask._mask = intVal;
            return mask;
        }

        public static int NameToLayer(string layerName)
        {
            if (string.IsNullOrEmpty(layerName))
            {
                return -1;
            }
            int index = _layers.IndexOf(layerName);
            if (index < 0 && _layers.Count < 32)
            {
                _layers.Add(layerName);
                index = _layers.Count - 1;
            }
            return index;
        }
    }
}
