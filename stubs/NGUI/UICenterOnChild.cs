// Stand-in for NGUI's UICenterOnChild (the game's version of CenterOn takes a second argument):
// keeps the child the scroll view is centred on and tells onCenter.
using UnityEngine;

public class UICenterOnChild : MonoBehaviour
{
    public delegate void OnCenterCallback(GameObject centeredObject);

    public OnCenterCallback onCenter;

    public GameObject centeredObject { get; private set; }

    public void CenterOn(Transform target, bool instant)
    {
        centeredObject = target.gameObject;
        if (onCenter != null)
        {
            onCenter(centeredObject);
        }
    }

    public void FocusOn(Transform target)
    {
        CenterOn(target, false);
    }
}
