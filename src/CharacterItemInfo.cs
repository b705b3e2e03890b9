/*
 * One character head in the other player panel, drawn from the synced character info.
 */
using UnityEngine;

/// <summary>
/// 其他玩家信息面板里的一个角色头像
/// </summary>
public class CharacterItemInfo : MonoBehaviour
{
    private CharacterHeadIcon _headIcon;

    void Awake()
    {
        // The head icon must sit on the same GameObject. If it is missing, debug builds log the
        // prefab path.
        _headIcon = GetComponent<CharacterHeadIcon>();
        if (_headIcon == null && Global.DEBUG)
        {
            Debug.LogError(string.Format("CharacterItemInfo bind error:{0}", ComponentUtil.GetFullPrefabHierarchy(transform)));
        }
    }

    public void SetCharacter(CharacterSyncInfo character)
    {
        _headIcon.UpdateHead(character.CharacterId, character.StageLevel, character.GrowthLevel, true);
    }
}
