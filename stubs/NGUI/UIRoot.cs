// Stand-in for NGUI's UIRoot, UICamera and UIPopupList: the root of a UI, the UI event camera's
// mask, and a popup list (only held by the game).
using UnityEngine;

public class UIRoot : MonoBehaviour
{
}

public class UICamera : MonoBehaviour
{
    public LayerMask eventReceiverMask = -1;
}

public class UIPopupList : MonoBehaviour
{
}
