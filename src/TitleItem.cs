/*
 * Shows one title as a row in a list and handles the clicks on it. UpdateTitle reads the static
 * config and the player's current state for an id from TitleMgr, stores that id, and sets the name
 * (sprite or label by title level), status text, buttons and progress bar. The click handlers
 * later use the stored id to request a state change, open the preview panel or show a detail tip,
 * so UpdateTitle must run before any click.
 */
using System;
using UnityEngine;
using DG.Tweening;

public class TitleItem : MonoBehaviour
{
    public OpenClosePanel _checkPanel;       //查看
    public PreviewTitlePanel _previewPanel;  //预览

    public UISprite titleNameicon;
    public UILabel titleNameLable;
    public UIButton canAdorn;     //使用按钮
    public UILabel titleStatus;

    public UIButton dischargeButton;  //卸下按钮

    public UISprite progressSpr;   //进度
    public UILabel progressSprLabel;  //进度文字
    public UISprite progressBlack; //进度条背景

    public UISlider progressSprBar;

    public UISprite notActive;

    public UISprite titleIcon;      //佩戴状态

    public UILabel titleDesc;    //称号描述

    public UILabel activationCondition;  //达成条件

    private UIButton lableButton;

    private UIButton btnImg;

    private UIButton conditionButton;

    private int _id;

    public int Id
    {
        get { return _id; }
    }


    void Awake()
    {
        // If any of these bindings is missing, Awake returns before wiring any clicks, so the row
        // still shows but none of its buttons respond.
        if (canAdorn == null
            || titleIcon == null || titleDesc == null
            || activationCondition == null
            || progressSpr == null
            )
        {
            if (Global.DEBUG)
            {
                Debug.LogError("TitleItem bind error");
            }
            return;
        }

        // The condition label, the name label and the name icon each carry a UIButton. Clicking
        // the name in either form opens the preview, and clicking the condition text shows its
        // tip.
        conditionButton = activationCondition.gameObject.GetComponent<UIButton>();
        lableButton = titleNameLable.gameObject.GetComponent<UIButton>();
        btnImg = titleNameicon.gameObject.GetComponent<UIButton>();


        // The wear button and the remove button share one handler, which sends only the id, not
        // which button was pressed.
        EventDelegate.Add(canAdorn.onClick, OnChangeStatus);
        EventDelegate.Add(dischargeButton.onClick, OnChangeStatus);
        EventDelegate.Add(lableButton.onClick, CheckTitleInfo);
        EventDelegate.Add(btnImg.onClick, CheckTitleInfo);

        EventDelegate.Add(conditionButton.onClick, CheckTitleItemInfo);
    }

    public void UpdateTitle(int id)
    {


        TitleConfig info = TitleMgr.GetTitleConfig(id);
        if (info == null)
            return;

        TitleMgr mgr = GameManager.Instance.TitleMgr;

        TitleInfo titleInfo = mgr.GetTitleInfo(id);
        if (titleInfo == null)
            return;


        // _id is set only after both lookups succeed, so a failed update leaves the row tied to
        // its previous title.
        _id = id;

        CondtionTitleStatus state = (CondtionTitleStatus)titleInfo.State;

        activationCondition.text = LanUtil.GetLanStr(info.ConditionID);

        //称号状态UI处理
        TitleOverViewType level = (TitleOverViewType)titleInfo.TitleLevel;
        // Levels above Lable show a sprite from the Title resource table, keyed by ShowID. Lable
        // and lower show the localized name text. The sprite changes only when the resource names
        // one, so an empty iconSprite keeps the row's previous sprite.
        if (level > TitleOverViewType.Lable)
        {
            ResourceConfig rcfg = null;
            ResourceConfig.Resource rs = ResourceConfig.GetResource(ResourceConfig.ResourceType.Title, info.ShowID, out rcfg);
            if (!String.IsNullOrEmpty(rs.iconSprite))
            {
                titleNameicon.atlas = rcfg.IconAtlas;
                titleNameicon.spriteName = rs.iconSprite;
            }
        }
        else
        {
            titleNameLable.text = LanUtil.GetLanStr(info.TitleName);
        }

        titleNameicon.gameObject.SetActive(level > TitleOverViewType.Lable);
        titleNameLable.gameObject.SetActive(level <= TitleOverViewType.Lable);

        // Only CanWear gets the first status string; every other state, including UnActivate and
        // Discharge, gets the second.
        if (state == CondtionTitleStatus.CanWear)
        {
            titleStatus.text = LanUtil.GetLanStr(220014);
        }
        else
        {
            titleStatus.text = LanUtil.GetLanStr(220016);
        }

        // Discharge is the worn state: the worn icon and the remove button show, and the use
        // button also stays visible because it hides only for UnActivate.
        titleIcon.gameObject.SetActive(state == CondtionTitleStatus.Discharge);  //佩戴图标

        canAdorn.gameObject.SetActive(!(state == CondtionTitleStatus.UnActivate));   //使用按钮

        dischargeButton.gameObject.SetActive(state == CondtionTitleStatus.Discharge); //卸下按钮

        notActive.gameObject.SetActive(state == CondtionTitleStatus.UnActivate);      //未激活

        int total = titleInfo.TotalRequire;
        int cur = titleInfo.CurTitle;

        // A zero requirement hides the label and the bar and skips the division below, though the
        // label text is still formatted. Example: cur 3 and total 4 give a bar value of 0.75.
        progressSprLabel.gameObject.SetActive(!(total == 0));
        progressSprLabel.text = string.Format(LanUtil.GetLanStr(220010), cur, total);

        if (total != 0)
        {
            float percent = (float)cur / total;
            progressSprBar.value = percent;
            progressSprBar.gameObject.SetActive(true);
        }
        else
        {
            progressSprBar.gameObject.SetActive(false);
        }
    }


    private void OnChangeStatus()
    {
        TitleMgr mgr = GameManager.Instance.TitleMgr;
        mgr.ReqChangeTitleState(Id);
    }

    private void CheckTitleInfo()
    {
        _checkPanel.Open();

        _previewPanel.UndateTitleInfo(_id);
    }

    private void CheckTitleItemInfo()
    {
        // SpecialCondition is the id passed to the detail tips panel; when it is zero, no tip
        // opens.
        int specialTipsId = Singleton<GameManager>.Instance.TitleMgr.GetTitleInfo(_id).SpecialCondition;
        if (specialTipsId == 0)
        {
            if (Global.DEBUG)
            {
                Debug.LogWarning(string.Format("TitleItemInfo failed :{0}", specialTipsId));
            }
            return;
        }

        ItemIconInfo.ShowTipsPanel(ItemTipsType.DetailTips, specialTipsId);
    }



}
