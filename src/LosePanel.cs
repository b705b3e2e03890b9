using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The lose screen: the characters that won, one name a line.
/// </summary>
[RequireComponent(typeof(OpenClosePanel))]
public class LosePanel : MonoBehaviour
{
    public UILabel avatarLabel;

    public OpenClosePanel OpenClosePanel
    {
        get { return GetComponent<OpenClosePanel>(); }
    }

    public void SetPanel(List<AvatarInfo> avatarList)
    {
        avatarLabel.text = WinPanel.AvatarNames(avatarList);
    }
}
