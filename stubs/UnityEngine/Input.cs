// Stand-in for UnityEngine.Input: headless, so no key is ever down and the mouse stays at the origin.
namespace UnityEngine
{
    public static class Input
    {
        public static Vector3 mousePosition
        {
            get { return Vector3.zero; }
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return false;
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return false;
        }
    }
}
