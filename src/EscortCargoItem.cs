using UnityEngine;

/// <summary>
/// One cargo of the escort panel: its bag image and the selection mark; a click selects it.
/// </summary>
public class EscortCargoItem : MonoBehaviour
{
    public UISprite imgBag;
    public GameObject selectMark;
    public UIButton btnSelect;

    private SystemType _systemType;

    public event Callback<SystemType> SelectEvent;

    /// <summary>
    /// Holds a cargo (SystemType.None for none).
    /// </summary>
    public bool IsOpen
    {
        get { return _systemType != SystemType.None; }
    }

    void Awake()
    {
        EventDelegate.Add(btnSelect.onClick, OnClickItem);
    }

    public void Init(SystemType systemType, string imgName)
    {
        _systemType = systemType;
        gameObject.SetActive(IsOpen);
        imgBag.spriteName = imgName;
    }

    public void SelectItem(SystemType systemType)
    {
        selectMark.SetActive(systemType == _systemType);
    }

    private void OnClickItem()
    {
        if (SelectEvent != null)
        {
            SelectEvent(_systemType);
        }
    }
}
