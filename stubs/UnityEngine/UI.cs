// Stand-in for Unity's uGUI namespace (UnityEngine.UI): some of the game's files import it and use
// none of its types; a namespace holds only if a type stands in it, so it holds the base of uGUI's widgets.
namespace UnityEngine.UI
{
    public abstract class Graphic : MonoBehaviour
    {
    }
}
