// Stands in for HUDRoot of Tasharen's HUD Text add-on for NGUI.
using UnityEngine;

public class HUDRoot : MonoBehaviour
{
    static public GameObject go;

    void Awake()
    {
        go = gameObject;
    }
}
