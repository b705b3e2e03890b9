// Stand-in for UnityEngine.Screen: a fixed headless resolution.
namespace UnityEngine
{
    public static class Screen
    {
        /// <summary>
        /// Fixed here, unlike Unity, where the size follows the window or device.
        /// </summary>
        private static int _width = 1280;
        private static int _height = 720;

        public static int width
        {
            get { return _width; }
        }

        public static int height
        {
            get { return _height; }
        }
    }
}
