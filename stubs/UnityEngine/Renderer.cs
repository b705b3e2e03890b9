// Stand-in for UnityEngine.Renderer and SpriteRenderer: the sorting state, no drawing.
namespace UnityEngine
{
    public class Renderer : Component
    {
        private string _sortingLayerName = "Default";

        public string sortingLayerName
        {
            get { return _sortingLayerName; }
            set { _sortingLayerName = value ?? "Default"; }
        }

        public int sortingOrder { get; set; }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
    }

    public class Sprite : Object
    {
    }
}
