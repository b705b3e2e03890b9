/*
 * Shows a fixed localized notice, set once in Awake, with a close button that closes the panel
 * through its required OpenClosePanel; nothing is wired if either widget is unbound.
 */
using UnityEngine;

[RequireComponent(typeof(OpenClosePanel))]
public class ActivityOverPanel: MonoBehaviour {

    public UILabel overNoticeLab;
    public UIButton closeBtn;

    private OpenClosePanel _selfOpenClose;

    void Awake(){
        if (overNoticeLab == null || closeBtn == null){
            if (Global.DEBUG){
                Debug.LogWarning("ActivityOverPanel bind error");
            }
            return;
        }
        _selfOpenClose = GetComponent<OpenClosePanel>();
        overNoticeLab.text = LanUtil.GetLanStr(101102);
        EventDelegate.Add(closeBtn.onClick, OnClose);
    }

    void OnClose() {
        _selfOpenClose.Close();
    }
}
