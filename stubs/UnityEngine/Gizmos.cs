// Stand-in for UnityEngine.Gizmos: editor drawing, nothing drawn headless.
namespace UnityEngine
{
    public static class Gizmos
    {
        public static Color color { get; set; }

        public static void DrawSphere(Vector3 center, float radius)
        {
        }
    }
}
