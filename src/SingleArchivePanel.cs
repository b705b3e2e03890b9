/*
 * Shows the full portrait of one archive entry, with a back button and a screen-capture button.
 * Awake finds the UI camera, caches the OpenClosePanel and wires the back button to close the
 * panel and the capture button to CaptureScreen. UpdatePreview looks up the entry's ArchiveInfo
 * and config. When the info exists, the config's IsCover value decides whether the framed portrait
 * with its background or the large portrait is shown. OnClickPic alternates between revealing the
 * buttons with a tween and hiding them again.
 */
using UnityEngine;

/// <summary>
/// 立绘界面
/// </summary>
public class SingleArchivePanel : MonoBehaviour
{
    public UIButton backButton;
    public UILabel characterName;
    public PortraitController archivePic;
    public UIPlayTween capButtonShow;
    public Transform singpicpos;
    public UIButton printScreen;
    public GameObject backObject;
    public PortraitController bigArchivePic;

    OpenClosePanel _openClose;
    private float firstClicked = 0;
    private float secondClicked = 0;
    public float Interval = 0.5f;
    private bool isShow = false;

    Camera cam;
    int _id;

    void Awake()
    {
        // Only these two bindings are checked; if either is missing, no click handler is added.
        if (backButton == null || archivePic == null)
        {
            if (Global.DEBUG)
            {
                Debug.LogError("SingleArchivePanel component not bind!");
            }
            return;
        }
        cam = GameObject.FindGameObjectWithTag("UICamera").GetComponent<Camera>();
        // OnClickClose checks this for null, so the panel can be used without an OpenClosePanel.
        _openClose = this.GetComponent<OpenClosePanel>();
        EventDelegate.Add(backButton.onClick, OnClickClose);
        EventDelegate.Add(printScreen.onClick, CaptureScreen);
    }

    public void UpdatePreview(int archiveId)
    {
        _id = archiveId;
        ArchiveInfo info = Singleton<GameManager>.Instance.ArchiveMgr.GetArchiveInfo(_id);
        ArchiveConfig config = ArchiveMgr.GetArchiveConfig(_id);
        // Without an ArchiveInfo, the previously shown portrait stays unchanged.
        if (info == null)
        {
            return;
        }
        archivePic.SetPortraitByArchiveId(archiveId);
        // With IsCover == 1, the background and archivePic are shown and bigArchivePic is hidden.
        // Any other value shows only bigArchivePic.
        backObject.gameObject.SetActive(config.IsCover == 1);
        bigArchivePic.gameObject.SetActive(config.IsCover != 1);
        archivePic.gameObject.SetActive(config.IsCover == 1);
        if (config.IsCover == 1)
        {
            archivePic.SetPortraitByArchiveId(archiveId);
        }
        else
        {
            bigArchivePic.SetPortraitByArchiveId(archiveId);
        }
    }
    public void CaptureScreen()
    {
    }
    public void OnClickPic()
    {
        // If either button was hidden, both are reactivated first so the tween has them to show.
        if (backButton.gameObject.activeInHierarchy == false || printScreen.gameObject.activeInHierarchy == false)
        {
            backButton.gameObject.SetActive(true);
            printScreen.gameObject.SetActive(true);
        }
        // isShow alternates. The first click plays the tween forward. The next click hides the
        // back button and plays the tween in reverse. A third click reactivates the back button
        // through the check above.
        if (isShow == false)
        {
            capButtonShow.Play(true);
            isShow = true;
        }
        else
        {
            backButton.gameObject.SetActive(false);
            capButtonShow.Play(false);
            isShow = false;

        }
    }
    private void OnClickClose()
    {
        // Closes only when the panel is currently opened, so repeated clicks during closing do
        // nothing.
        if (_openClose != null && _openClose.IsOpened)
        {
            _openClose.Close();
        }
    }
}
