// Stand-in for NGUI's NGUITools (with the game's AttachChild): children under a parent, cameras by layer.
using UnityEngine;

public static class NGUITools
{
    /// <summary>Instantiates the prefab under the parent, at the parent's origin and layer.</summary>
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = Object.Instantiate(prefab);
        if (go != null && parent != null)
        {
            AttachChild(parent, go);
        }
        return go;
    }

    /// <summary>Puts an existing object under the parent, at the parent's origin and layer.</summary>
    public static void AttachChild(GameObject parent, GameObject child)
    {
        Transform t = child.transform;
        t.SetParent(parent.transform, false);
        t.localPosition = Vector3.zero;
        t.localRotation = Quaternion.identity;
        t.localScale = Vector3.one;
        child.layer = parent.layer;
    }

    /// <summary>The first camera that draws the layer.</summary>
    public static Camera FindCameraForLayer(int layer)
    {
        int layerMask = 1 << layer;
        foreach (Camera cam in Camera.allCameras)
        {
            if ((cam.cullingMask & layerMask) != 0)
            {
                return cam;
            }
        }
        return null;
    }
}
