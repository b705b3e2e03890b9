using UnityEngine;

/// <summary>
/// One buff of the explore run; iconNames holds the sprite of each BuffType. Clicking it opens
/// the buff tip with the buff.
/// </summary>
public class ExploreMapBuffIco : MonoBehaviour
{
    public UISprite icon;
    public UIButton button;
    public string[] iconNames;

    private BuffTipBean _info;

    void Awake()
    {
        if (icon == null || button == null)
        {
            if (Global.DEBUG)
                Debug.LogError("ExploreMapBuffIco component not bind!");
        }
        EventDelegate.Add(button.onClick, OnClick);
    }

    public void UpdateIco(BuffTipBean info)
    {
        _info = info;
        icon.spriteName = iconNames[info.BuffType];
    }

    void OnClick()
    {
        UIManager.Instance.OpenPanel(PanelType.ExploreMapBuffTip, false, _info);
    }
}
