/*
 * Drives a confirmation dialog that needs items: it shows a prompt, yes/no labels and a grid of
 * required item icons, then reports which choice closed it. The AlertClickType is recorded on
 * click and handed to AlertMgr only when the OpenClosePanel close finishes, so the callback runs
 * after the dialog is fully closed.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof (OpenClosePanel))] 
public class AlertItemMessage : MonoBehaviour
{
    public UILabel labItemNotice;
    public UIButton btnItemYesChoice;
    public UILabel labItemYesChoice;
    public UIButton btnItemNoChoice;
    public UILabel labItemNoChoice;
    public ItemIconInfo templateItem;
    public UIGrid itemGrid;

    private List<ItemIconInfo> _needItemList;

    private OpenClosePanel _openClosePanel;

    private AlertClickType _clickType;

    void Awake()
    {
        // If any reference is unbound, Awake returns before hiding the template or wiring the
        // buttons and close event, so the dialog stays inert.
        if (labItemNotice == null || btnItemYesChoice == null || labItemYesChoice == null ||
            btnItemNoChoice == null || labItemNoChoice == null || templateItem == null || itemGrid == null)
        {
            if (Global.DEBUG)
            {
                Debug.LogWarning("AlertItemMessage bind error");
            }

            return;
        }

        // The template only serves as a clone source and stays hidden.
        templateItem.gameObject.SetActive(false);
        _openClosePanel = GetComponent<OpenClosePanel>();
        _openClosePanel.OnCloseFinishedEvent += OnPanelCloseFinish;
        EventDelegate.Add(btnItemYesChoice.onClick, OnYesClick);
        EventDelegate.Add(btnItemNoChoice.onClick, OnNoClick);
    }

    private void OnPanelCloseFinish()
    {
        Singleton<AlertMgr>.Instance.ExecuteCallback(_clickType);
    }

    public void UpdateItemYesOrNoPanel(string tips, string yesText, string noText, List<RewardItem> needItems)
    {
        labItemNotice.text = tips;
        // Null or empty button text falls back to localized default labels looked up by id.
        if (string.IsNullOrEmpty(yesText))
        {
            labItemYesChoice.text = LanUtil.GetLanStr(2109);
        }
        else
        {
            labItemYesChoice.text = yesText;
        }

        if (string.IsNullOrEmpty(noText))
        {
            labItemNoChoice.text = LanUtil.GetLanStr(2110);
        }
        else
        {
            labItemNoChoice.text = noText;
        }

        #region 需要道具的更新

        if (_needItemList == null)
        {
            _needItemList = new List<ItemIconInfo>();
        }

        // The icon pool only grows: with 3 pooled icons and 5 required items, 2 clones are added
        // under the grid, and a later call with 2 items hides the other 3. needItems must not be
        // null, since its Count is read directly.
        if (_needItemList.Count < needItems.Count)
        {
            int extCount = needItems.Count - _needItemList.Count;
            Transform temTrans = templateItem.transform;
            for (int i = 0; i < extCount; i++)
            {
                ItemIconInfo item = Object.Instantiate(templateItem, temTrans.position, temTrans.rotation) as ItemIconInfo;
                Transform itemTransform = item.transform;
                itemTransform.parent = itemGrid.transform;
                itemTransform.localScale = Vector3.one;
                itemTransform.localRotation = temTrans.localRotation;
                _needItemList.Add(item);
            }
        }

        for (int i = 0; i < _needItemList.Count; i++)
        {
            ItemIconInfo item = _needItemList[i];
            if (i < needItems.Count)
            {
                item.gameObject.SetActive(true);
                item.SetItemEx(needItems[i].itemId, needItems[i].itemCount);
            }
            else
            {
                item.gameObject.SetActive(false);
            }
        }
        #endregion

        // Reset on every update so that a close without a button press reports Cancel.
        _clickType = AlertClickType.Cancel;

        itemGrid.repositionNow = true;
    }

    private void OnYesClick()
    {
        _clickType = AlertClickType.Yes;
        _openClosePanel.Close();
    }

    public void OnNoClick()
    {
        // NGUI sets UIButton.current while dispatching a click, so a real No click reports NoLBtn
        // and a direct call from code reports Cancel.
        _clickType = UIButton.current != null ? AlertClickType.NoLBtn : AlertClickType.Cancel;
        _openClosePanel.Close();
    }
}
