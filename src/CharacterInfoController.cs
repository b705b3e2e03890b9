/*
 * Fills one character's row: head with growth level, localized name and level.
 */
using UnityEngine;

/// <summary>
/// A character's head, name and level.
/// </summary>
public class CharacterInfoController : MonoBehaviour
{
    public CharacterHeadIcon head;
    public UILabel nameLabel;
    public UILabel levelLabel;

    public void SetCharacter(int charId, int stage, int growthLevel, int level)
    {
        head.UpdateHead(charId, stage, growthLevel, true);
        // A missing config logs a warning in debug builds and leaves the name empty.
        CharacterConfig config = Singleton<ConfigManager>.Instance.Character.GetConfigById(charId);
        nameLabel.text = config == null ? string.Empty : LanUtil.GetLanStr(config.Name);
        levelLabel.text = level.ToString();
    }
}
