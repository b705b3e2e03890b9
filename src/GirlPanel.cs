/*
 * Shows one girl's dates left and the dress shown for her, and passes the button actions to
 * GirlMgr. Opening the panel makes its girl the one selected in GirlMgr and refreshes the labels.
 * Every GirlMgr interact, fashion change or new fashion event also refreshes them, whichever girl
 * the event is for. OnDestroy unhooks those handlers only while GameManager still exists.
 */
using UnityEngine;

/// <summary>
/// 女孩: the selected girl (met or not, dates left, the dress shown) with meet, date, fast date and
/// dress; dress wears her next dress of the table, or asks for it while she has not got it.
/// </summary>
[RequireComponent(typeof(OpenClosePanel))]
public class GirlPanel : MonoBehaviour
{
    /// <summary>
    /// Set per panel instance; defaults to girl 1.
    /// </summary>
    public int girlId = 1;
    public UILabel labState;
    public UILabel labDress;
    public UIButton btnMeet;
    public UIButton btnDate;
    public UIButton btnFastDate;
    public UIButton btnDress;

    private OpenClosePanel _openClosePanel;

    void Awake()
    {
        _openClosePanel = GetComponent<OpenClosePanel>();
        _openClosePanel.OnOpenStartEvent += OnOpenPanelStart;
        EventDelegate.Add(btnMeet.onClick, OnMeetClick);
        EventDelegate.Add(btnDate.onClick, OnDateClick);
        EventDelegate.Add(btnFastDate.onClick, OnFastDateClick);
        EventDelegate.Add(btnDress.onClick, OnDressClick);
        GirlMgr mgr = GameManager.Instance.GirlMgr;
        mgr.OnInteractEvent += OnInteract;
        mgr.OnFashionChangeEvent += OnFashionChange;
        mgr.OnActivateNewFashionEvent += OnFashionChange;
    }

    void OnDestroy()
    {
        GameManager gameMgr = GameManager.Instance;
        if (gameMgr != null)
        {
            gameMgr.GirlMgr.OnInteractEvent -= OnInteract;
            gameMgr.GirlMgr.OnFashionChangeEvent -= OnFashionChange;
            gameMgr.GirlMgr.OnActivateNewFashionEvent -= OnFashionChange;
        }
    }

    private void OnOpenPanelStart(object param)
    {
        GameManager.Instance.GirlMgr.SelectGirlId = girlId;
        UpdateGirl();
    }

    private void OnInteract(GirlMgr.InteractType type, int id)
    {
        UpdateGirl();
    }

    private void OnFashionChange(int id, int fashionId)
    {
        UpdateGirl();
    }

    private void UpdateGirl()
    {
        GirlEntity girl = GameManager.Instance.GirlMgr.FindGirlInfoById(girlId);
        // GirlMgr has no entity for this girl, so the state shows "-" and the dress label is left
        // empty.
        labState.text = girl == null ? "-" : girl.Info.DatingTimes.ToString();
        labDress.text = girl == null ? string.Empty : girl.CurFashion.ToString();
    }

    private void OnMeetClick()
    {
        GameManager.Instance.GirlMgr.MeetGirl(girlId);
    }

    private void OnDateClick()
    {
        GameManager.Instance.GirlMgr.DatingGirl(girlId);
    }

    private void OnFastDateClick()
    {
        GirlMgr mgr = GameManager.Instance.GirlMgr;
        // Checked on the client first, so a refusal shows a tip and no request is sent.
        if (!mgr.CanFastDatingGirl)
        {
            AlertMgr.Instance.OpenSimpleTips(LanUtil.GetLanStr(101763));
            return;
        }
        mgr.ReqFastDate();
    }

    private void OnDressClick()
    {
        GirlMgr mgr = GameManager.Instance.GirlMgr;
        GirlEntity girl = mgr.FindGirlInfoById(girlId);
        if (girl == null)
        {
            return;
        }
        int[] fashions = GirlMgr.GetGirlConfig(girlId).Fashion;
        // The next dress wraps around: with fashions {11,12,13} and CurFashion 13, index 2 plus 1
        // is 3, and 3 % 3 gives 0, so 11. A CurFashion missing from the list gives index -1, so
        // the first dress.
        int next = fashions[(System.Array.IndexOf(fashions, girl.CurFashion) + 1) % fashions.Length];
        // The wear request goes out only when SelectFashion returns true and she owns the dress;
        // if SelectFashion returns false, && skips the ownership check.
        if (mgr.SelectFashion(next) && girl.Info.GetDressIds().Contains(next))
        {
            mgr.ReqGirlUseFashion(girlId);
        }
    }
}
