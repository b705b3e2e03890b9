// Stand-in for HedgehogTeam's EasyTouch: the one instance (made on first use), NGUI mode and the
// NGUI cameras it leaves touches to. No touches are read headless.
using System.Collections.Generic;
using UnityEngine;

public class EasyTouch : MonoBehaviour
{
    public struct NGUICamera
    {
        public Camera camera;
        public LayerMask layerMask;
    }

    private static EasyTouch _instance;

    public bool enabledNGuiMode;
    public List<NGUICamera> nGUICameras = new List<NGUICamera>();

    public static EasyTouch instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<EasyTouch>();
                if (_instance == null)
                {
                    _instance = new GameObject("EasyTouch").AddComponent<EasyTouch>();
                }
            }
            return _instance;
        }
    }
}
