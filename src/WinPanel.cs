/*
 * Shows the names of the given characters on one label, one per line. AvatarNames builds that text
 * and is static, so it needs no panel instance.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The win screen: the characters that fought, one name a line.
/// </summary>
[RequireComponent(typeof(OpenClosePanel))]
public class WinPanel : MonoBehaviour
{
    public UILabel avatarLabel;

    public OpenClosePanel OpenClosePanel
    {
        // Looked up on each access rather than cached.
        get { return GetComponent<OpenClosePanel>(); }
    }

    public void SetAvatar(List<AvatarInfo> avatarList)
    {
        avatarLabel.text = AvatarNames(avatarList);
    }

    public static string AvatarNames(List<AvatarInfo> avatarList)
    {
        List<string> names = new List<string>();
        for (int i = 0; i < avatarList.Count; ++i)
        {
            CharacterConfig config = Singleton<ConfigManager>.Instance.Character.GetConfigById(avatarList[i].characterId);
            // A character without a config gives an empty line, keeping one line per avatar. For
            // example, three avatars whose second has no config give "A\n\nC".
            names.Add(config == null ? string.Empty : LanUtil.GetLanStr(config.Name));
        }
        return string.Join("\n", names.ToArray());
    }
}
