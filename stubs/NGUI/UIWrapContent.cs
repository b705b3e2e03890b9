// Stand-in for the game's modified NGUI UIWrapContent: its children are the pooled rows; setting
// MaxIndex shows rows 0..MaxIndex (copying the first row when more are needed) and has
// onInitializeItem fill each one with its real index.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIWrapContent : MonoBehaviour
{
    public delegate void OnInitializeItem(GameObject go, int wrapIndex, int realIndex);

    public int itemSize = 100;
    public OnInitializeItem onInitializeItem;

    public event Action OnInitItemList;
    public event Action<Transform> OnAddItemEvent;

    private readonly List<Transform> _itemList = new List<Transform>();
    private int _maxIndex = -1;

    /// <summary>The pooled rows, in child order.</summary>
    public List<Transform> ItemList
    {
        get { return _itemList; }
    }

    /// <summary>The last real index shown; -1 shows none.</summary>
    public int MaxIndex
    {
        get { return _maxIndex; }
        set
        {
            _maxIndex = value;
            InitItemList();
            ForceUpdateItemList();
        }
    }

    private void InitItemList()
    {
        _itemList.Clear();
        for (int i = 0; i < transform.childCount; ++i)
        {
            _itemList.Add(transform.GetChild(i));
        }
        if (OnInitItemList != null)
        {
            OnInitItemList();
        }
        while (_itemList.Count > 0 && _itemList.Count <= _maxIndex)
        {
            GameObject row = NGUITools.AddChild(gameObject, _itemList[0].gameObject);
            row.name = _itemList[0].name;
            _itemList.Add(row.transform);
            if (OnAddItemEvent != null)
            {
                OnAddItemEvent(row.transform);
            }
        }
    }

    /// <summary>Lays the rows out one under another and fills the shown ones again.</summary>
    public void ForceUpdateItemList()
    {
        for (int i = 0; i < _itemList.Count; ++i)
        {
            Transform row = _itemList[i];
            row.localPosition = new Vector3(0f, -itemSize * i, 0f);
            bool shown = i <= _maxIndex;
            row.gameObject.SetActive(shown);
            if (shown && onInitializeItem != null)
            {
                onInitializeItem(row.gameObject, i, i);
            }
        }
    }
}
