/*
 * Shows the pet's skills in a recycled scroll list and sends a row's button click to
 * PetMgr.UseSkill. The UIWrapContent reports its rows through OnInitItemList and OnAddItem, which
 * keep _rankItemList in row order. It asks for row data through OnInitializeItem with a wrap index
 * and a data index. On open, the list size is set from PetSkillInfoList, the rows are refreshed
 * and the scroll position is reset.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using UnityEngine.UI;

using DG.Tweening;

public class PetSkillListPanel : MonoBehaviour
{

    public UIButton home_btn;
    public UIWrapContent rankContent;
    public UIScrollView scrollView;
    private OpenClosePanel _openClose;
    /// <summary>
    /// Indexed by wrap index, in the order UIWrapContent reports its rows.
    /// </summary>
    private List<PetSkillItem> _rankItemList = new List<PetSkillItem>();

    void Awake()


    {
        if (home_btn == null ||
            rankContent == null ||
            scrollView==null


            )
        {
            if (Global.DEBUG)
            {
                Debug.LogWarning("PetSkillListPanel bind error");
            }
        }
        _openClose = GetComponent<OpenClosePanel>();
        _openClose.OnOpenStartEvent += OnOpenStart;
        GameManager gameMgr = Singleton<GameManager>.Instance;
        gameMgr.PetMgr.OnInitEvent += UpdatePetSkilInfo;
        rankContent.onInitializeItem += OnInitializeItem;
        rankContent.OnInitItemList += OnInitItemList;
        rankContent.OnAddItemEvent += OnAddItem;
        EventDelegate.Add(home_btn.onClick, ClosePanel);
    }

    private void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
        if (_openClose.IsOpened)
        {
          PetMgr  petMgr = Singleton<GameManager>.Instance.PetMgr;
            // wrapIndex picks the row object and realIndex picks the skill data. Rows are filled
            // only while the panel is open.
            _rankItemList[wrapIndex].UpdateRankInfo(petMgr.PetSkillInfoList[realIndex]);
        }
    }

    /// <summary>
    /// Rebuilds the row list from scratch. OnUseBtnClick is removed from each row before it is
    /// added, so a row is never subscribed twice.
    /// </summary>
    private void OnInitItemList()
    {
        _rankItemList.Clear();
       List<Transform> itemList =  rankContent.ItemList;
        for (int i = 0; i < itemList.Count; i++)
        {
            Transform item = itemList[i];
            PetSkillItem rankItem = item.GetComponent<PetSkillItem>();
            _rankItemList.Add(rankItem);
           _rankItemList[i].SelectEvent -= OnUseBtnClick;
           _rankItemList[i].SelectEvent += OnUseBtnClick;
        }
    }

    /// <summary>
    /// Appends a newly created row and subscribes to its click.
    /// </summary>
    private void OnAddItem(Transform item)
    {
        PetSkillItem rankItem = item.GetComponent<PetSkillItem>();
        _rankItemList.Add(rankItem);
        rankItem.SelectEvent += OnUseBtnClick;
    }

    private void UpdatePetSkilInfo()
    {
        if (!_openClose.IsOpened)
        {
            return;
        }
       
        PetMgr petMgr = Singleton<GameManager>.Instance.PetMgr;
        // Needs exactly one row per skill. On a count mismatch it logs in debug builds and updates
        // nothing.
        if (_rankItemList.Count != petMgr.PetSkillInfoList.Count)
        {
            if (Global.DEBUG)
            {
                Debug.LogWarning("wrong _rankItemList or petMgr.PetSkillInfoList");
            }
            return;
        }
        for (int i = 0; i < petMgr.PetSkillInfoList.Count; i++)
        {
            _rankItemList[i].UpdateRankInfo(petMgr.PetSkillInfoList[i]);
        }
    }

    private void OnOpenStart(object param)
    {
        UpdateRankInfo();
        UpdatePetSkilInfo();
        scrollView.ResetPosition();
    }

    /// <summary>
    /// MaxIndex is the last data index, so 5 skills give 4. If it already matches,
    /// ForceUpdateItemList is used; otherwise only the new MaxIndex is assigned.
    /// </summary>
    private void UpdateRankInfo()
    {
        PetMgr petMgr = Singleton<GameManager>.Instance.PetMgr;
        int count = petMgr.PetSkillInfoList.Count;//总数量
        if (rankContent.MaxIndex == count - 1)
        {
            rankContent.ForceUpdateItemList();
        }
        else
        {
            rankContent.MaxIndex = count - 1;
        }
    }
    private void OnUseBtnClick(int state, int skillID, int skillLevel)
    {
        AlertMgr alertMgr = Singleton<AlertMgr>.Instance;
        PetMgr petMgr = Singleton<GameManager>.Instance.PetMgr;
       UseSkillReult result = petMgr.UseSkill(state, skillID, skillLevel);
        // Only MaxCount shows a tip. Every other result is silent here.
        if(result==UseSkillReult.MaxCount)
        {
            alertMgr.OpenSimpleTips(LanUtil.GetLanStr(101444));
        }

    }

    void OnDestroy()
    {
        if (_openClose != null)
        {
            _openClose.OnOpenStartEvent -= OnOpenStart;
        }
        // These removals run without a null check on rankContent.
        rankContent.onInitializeItem -= OnInitializeItem;
        rankContent.OnInitItemList -= OnInitItemList;
        rankContent.OnAddItemEvent -= OnAddItem;
        GameManager gameMgr = Singleton<GameManager>.Instance;
        if (gameMgr != null)
        {
            gameMgr.PetMgr.OnInitEvent -= UpdatePetSkilInfo;
        }
    }
    private void ClosePanel()
    {
        _openClose.ClosePanel();
    }

}
