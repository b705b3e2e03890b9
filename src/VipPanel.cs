/*
 * Rebuilds the level rows each time the panel starts opening. It reuses labels cloned from the
 * hidden template and clones new ones only when there are more levels than labels. Each row's name
 * holds its level, which is read back on click. A gift change redraws this panel when it is open
 * and updates the gift panel when that one is open.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The VIP screen: the player's VIP level and one row per VIP level; a row opens VipGiftPanel
/// with its level, which is kept up to date when a gift is claimed.
/// </summary>
[RequireComponent(typeof(OpenClosePanel))]
public class VipPanel : MonoBehaviour
{
    public UILabel vipLevelLabel;
    public UIGrid levelGrid;
    public UILabel levelTemplate;

    private OpenClosePanel _openClosePanel;
    private List<UILabel> _levelList = new List<UILabel>();

    void Awake()
    {
        // Cached here because OnVipGiftChange checks IsOpened on it.
        _openClosePanel = GetComponent<OpenClosePanel>();
        _openClosePanel.OnOpenStartEvent += OnOpenStart;
        // The template stays hidden; only its clones are shown.
        levelTemplate.gameObject.SetActive(false);
        Singleton<GameManager>.Instance.VipMgr.OnVipGiftChangeEvent += OnVipGiftChange;
    }

    void OnDestroy()
    {
        GameManager gameMgr = Singleton<GameManager>.Instance;
        if (gameMgr != null)
        {
            gameMgr.VipMgr.OnVipGiftChangeEvent -= OnVipGiftChange;
        }
    }

    void OnOpenStart(object param)
    {
        VipMgr vipMgr = Singleton<GameManager>.Instance.VipMgr;
        vipLevelLabel.text = vipMgr.CurVipLv.ToString();
        List<VipLevelConfig> configList = Singleton<ConfigManager>.Instance.VipLevelConfig.ConfigList;
        for (int i = 0; i < configList.Count; i++)
        {
            // Labels are cloned only past the current pool size, so a reopen reuses the rows
            // already made.
            if (i >= _levelList.Count)
            {
                UILabel label = Instantiate(levelTemplate) as UILabel;
                label.transform.SetParent(levelGrid.transform, false);
                UIEventListener.Get(label.gameObject).onClick = OnClickLevel;
                _levelList.Add(label);
            }
            int vipLv = configList[i].Id;
            _levelList[i].gameObject.SetActive(true);
            // The level is stored as text in the name; OnClickLevel reads it back with int.Parse.
            _levelList[i].name = vipLv.ToString();
            // Claimed levels get a " *" suffix; for example, a claimed level 3 shows "3 *".
            _levelList[i].text = vipMgr.CheckVipGiftGetted(vipLv) ? vipLv + " *" : vipLv.ToString();
        }
        // Repositioned after the rows are activated, so the grid lays out the visible ones.
        levelGrid.Reposition();
    }

    private void OnClickLevel(GameObject go)
    {
        Singleton<UIManager>.Instance.OpenPanel(PanelType.VipGiftPanel, false, int.Parse(go.name));
    }

    private void OnVipGiftChange()
    {
        if (_openClosePanel.IsOpened)
        {
            // The null argument is fine because OnOpenStart does not use its parameter.
            OnOpenStart(null);
        }
        OpenClosePanel giftPanel = Singleton<UIManager>.Instance.GetPanel(PanelType.VipGiftPanel);
        if (giftPanel != null && giftPanel.IsOpened)
        {
            giftPanel.GetComponent<VipGiftPanel>().UpdateGiftState();
        }
    }
}
