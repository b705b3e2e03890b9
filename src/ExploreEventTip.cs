/*
 * Shows the outcome of an explore event. SetEventTip reveals the tip, fills the result text from
 * the event config and ExploreMgr.GetEventResult, and lays out buff icons from a reusable pool.
 * The Next button hides the tip and hands control back to preparePanel.OnShowTips.
 */
using UnityEngine;
using System.Collections.Generic;

public class ExploreEventTip : MonoBehaviour {
    public UILabel eventTip;
    public UILabel eventTipDes;
    public UIButton nextBtn;

    public ExplorePreparePanel preparePanel;
    public ExploreMapBuffIco buffTemple;
    public UIGrid buffGrid;

    /// <summary>
    /// The pool starts with the icons already under buffGrid, grows by cloning buffTemple and never
    /// shrinks.
    /// </summary>
    private List<ExploreMapBuffIco> _buffList = new List<ExploreMapBuffIco>();
    void Awake() {
        if (eventTip == null || eventTipDes == null|| nextBtn == null || preparePanel == null) {
            if (Global.DEBUG) {
                Debug.LogWarning("ExplorePreparePanel bind error!");
            }
            // Returns before the pool is collected and the button is wired.
            return;
        }
        buffGrid.GetComponentsInChildren<ExploreMapBuffIco>(_buffList);
        EventDelegate.Add(nextBtn.onClick, OnNextClick);
    }

    public void SetEventTip(TipsInfoBean tipInfo) {
        gameObject.SetActive(true);
        
        var mgr = GameManager.Instance.ExploreMgr;
        var eventConfig = ExploreMgr.GetExploreCopyEventConfig(tipInfo.TargetId);
        var eventType = (ExploreEventType)eventConfig.EventType;
        var eventTipMsg = mgr.GetEventResult(eventType, tipInfo);

        eventTip.text = eventTipMsg;
        var effectDes = LanUtil.GetLanStr(eventConfig.EventEffectTextID);
        eventTipDes.text = effectDes;
        // TextEffect 1 selects colour type 68 and any other value selects 70.
        int colorType = tipInfo.TextEffect == 1 ? 68 : 70;
        eventTipDes.color = Singleton<ColorConfig>.Instance.GetColor(colorType);

        var buffList = tipInfo.GetCleanBuffList();
        bool hasBuff = (buffList.Count > 0);
        // Without buffs the grid is hidden and pooled icons are left as they were.
        buffGrid.gameObject.SetActive(hasBuff);
        if (buffList.Count > 0) {
            int index = 0;
            // The index is shared by both loops. For example, 4 pooled icons and 2 buffs update
            // indices 0–1 and hide 2–3.
            for(; index < buffList.Count; index++) {
                var buffIco = GetBuffIco(index);
                buffIco.UpdateIco(buffList[index]);
            }
            for(; index < _buffList.Count; index++) {
                _buffList[index].gameObject.SetActive(false);
            }
            buffGrid.Reposition();
        }

    }

    private ExploreMapBuffIco GetBuffIco(int index) {
        ExploreMapBuffIco icoTemp = null;
        // Indices rise by one per call, so appending a clone keeps each index equal to its pool
        // position; with a pool of 2, index 2 clones the template into slot 2.
        if (index < _buffList.Count) {
            icoTemp = _buffList[index];
        } else {
            var tempTransform = buffTemple.transform;
            // The clone copies the template's position, rotation, parent and local scale.
            icoTemp = Instantiate<ExploreMapBuffIco>(buffTemple, tempTransform.position, tempTransform.rotation);
            icoTemp.transform.parent = tempTransform.parent;
            icoTemp.transform.localScale = tempTransform.localScale;
            _buffList.Add(icoTemp);
        }
        // Reactivates the icon because an earlier call may have hidden it.
        icoTemp.gameObject.SetActive(true);
        return icoTemp;
    }

    private void OnNextClick() {
        // Hides itself before the prepare panel continues with its tips.
        gameObject.SetActive(false);
        preparePanel.OnShowTips();
    }
}
