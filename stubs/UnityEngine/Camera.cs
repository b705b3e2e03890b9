// Stand-in for UnityEngine.Camera: the scene's cameras, their culling mask and an orthographic
// viewport-to-world mapping.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public int cullingMask = -1;
        public float orthographicSize = 5f;

        /// <summary>The first enabled camera tagged "MainCamera", as in Unity.</summary>
        public static Camera main
        {
            get
            {
                foreach (Camera cam in allCameras)
                {
                    if (cam.CompareTag("MainCamera"))
                    {
                        return cam;
                    }
                }
                return null;
            }
        }

        /// <summary>The enabled cameras of active objects in the scene.</summary>
        public static Camera[] allCameras
        {
            get
            {
                List<Camera> list = new List<Camera>();
                foreach (GameObject go in Engine.SceneObjects())
                {
                    if (!go.activeInHierarchy)
                    {
                        continue;
                    }
                    foreach (Component c in go.Components)
                    {
                        Camera cam = c as Camera;
                        if (cam != null && cam.enabled)
                        {
                            list.Add(cam);
                        }
                    }
                }
                return list.ToArray();
            }
        }

        public float aspect
        {
            get { return Screen.height == 0 ? 1f : (float)Screen.width / Screen.height; }
        }

        /// <summary>Viewport (0..1, 0..1, distance) to world for an orthographic camera.</summary>
        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            float halfHeight = orthographicSize;
            float halfWidth = orthographicSize * aspect;
            Vector3 local = new Vector3((position.x * 2f - 1f) * halfWidth, (position.y * 2f - 1f) * halfHeight, position.z);
            return transform.position + transform.rotation * local;
        }
    }
}
