using UnityEngine;

/// <summary>
/// A help text popup inside a panel; SetContent shows it with the given text.
/// </summary>
public class HelpPanel : MonoBehaviour
{
    public UILabel contentLabel;
    public UIButton closeBtn;

    void Awake()
    {
        if (contentLabel == null || closeBtn == null)
        {
            if (Global.DEBUG)
                Debug.LogError("HelpPanel component not bind!");
        }
        EventDelegate.Add(closeBtn.onClick, OnCloseClick);
    }

    public void SetContent(string content)
    {
        contentLabel.text = content;
        gameObject.SetActive(true);
    }

    void OnCloseClick()
    {
        gameObject.SetActive(false);
    }
}
