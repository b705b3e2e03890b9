// Stand-in for NGUI's UICenterOnChild: remembers the child it centres the scroll view on.
using UnityEngine;

public class UICenterOnChild : MonoBehaviour
{
    public GameObject centeredObject { get; private set; }

    public void FocusOn(Transform target)
    {
        centeredObject = target.gameObject;
    }
}
