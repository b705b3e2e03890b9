using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The icons of a list of items under a grid: made from the template when more are needed, reused
/// after that, the spare ones hidden.
/// </summary>
public class ItemIconList
{
    private List<ItemIconInfo> _iconList = new List<ItemIconInfo>();

    public void Show(ItemIconInfo template, UIGrid grid, int count, Callback<ItemIconInfo, int> setItem)
    {
        for (int i = 0; i < count; i++)
        {
            if (i == _iconList.Count)
            {
                ItemIconInfo newIcon = Object.Instantiate(template);
                Transform iconTransform = newIcon.transform;
                iconTransform.parent = grid.transform;
                iconTransform.localScale = template.transform.localScale;
                _iconList.Add(newIcon);
            }
            ItemIconInfo iconInfo = _iconList[i];
            iconInfo.gameObject.SetActive(true);
            setItem(iconInfo, i);
        }

        for (int i = count; i < _iconList.Count; i++)
        {
            _iconList[i].gameObject.SetActive(false);
        }
        grid.Reposition();
    }
}
